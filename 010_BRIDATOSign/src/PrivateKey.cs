using System;
using System.Drawing.Imaging;
using System.Linq;
using System.Net.Cache;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Forms;
using BRIDATO.Log;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;
using Net.Pkcs11Interop.HighLevelAPI41;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1;
using Pdftools.Pdf;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;
using Org.BouncyCastle.Crypto;

namespace BRIDATO.Sign
{
	/// <summary>
	/// PKCS#11 private data object
	/// </summary>
	public class PrivateKey
	{
		private string _id;
		private string _label;
		private Org.BouncyCastle.Crypto.AsymmetricKeyParameter _publicKey;

		/// <summary>
		/// PKCS#11 CKA_ID attribute of underlying data object
		/// </summary>
		public string Id
		{
			get { return _id; }
		}

		/// <summary>
		/// PKCS#11 CKA_LABEL attribute of underlying data object
		/// </summary>
		public string Label
		{
			get { return _label; }
		}

		/// <summary>
		/// Public key from associated certificate found on token
		/// </summary>
		public Org.BouncyCastle.Crypto.AsymmetricKeyParameter PublicKey
		{
			get { return _publicKey; }
		}

		/// <summary>
		/// Constructor
		/// </summary>
		internal PrivateKey(string id, string label, Org.BouncyCastle.Crypto.AsymmetricKeyParameter publicKey)
		{
			_id = id;
			_label = label;
			_publicKey = publicKey;
		}

		/// <summary>
		/// Determines whether this private key is associated with specified certificate
		/// </summary>
		/// <param name="certificate">Certificate to be tested</param>
		/// <returns>True if this private key is associated with specified certificate, fails otherwise, otherwise null if result is not known</returns>
		public bool? Matches(Certificate certificate)
		{
			if ((certificate == null) || (certificate.PublicKey == null))
				return null;

			if (this.PublicKey == null)
				return null;

			return this.PublicKey.Equals(certificate.PublicKey);
		}

		/// <summary>
		/// Determines whether this private key is associated with specified certificate
		/// </summary>
		/// <param name="certificate">Certificate to be tested</param>
		/// <returns>True if this private key is associated with specified certificate, fails otherwise, otherwise null if result is not known</returns>
		public bool? Matches(X509Certificate certificate)
		{
			if (certificate == null)
				return null;

			if (this.PublicKey == null)
				return null;

			return this.PublicKey.Equals(certificate.GetPublicKey());
		}

		/// <summary>
		/// Determines whether this private key is associated with specified certificate
		/// </summary>
		/// <param name="certificate">Certificate to be tested</param>
		/// <returns>True if this private key is associated with specified certificate, fails otherwise, otherwise null if result is not known</returns>
		public bool? Matches(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate)
		{
			if (certificate == null)
				return null;

			return this.Matches(CertUtils.ToBouncyCastleObject(certificate));
		}
	}
}
