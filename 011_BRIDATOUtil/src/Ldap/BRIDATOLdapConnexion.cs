/*
 * Speaks LDAP v3 directly over a TCP socket by encoding and decoding BER by hand. Each public
 * operation of BRIDATOLdapConnexion builds its request body with BRIDATOLdapBer. Envoyer then
 * gives it a fresh message ID and wraps it in an outer SEQUENCE before writing it to the stream.
 * LireReponse reads one whole message back and hands its operation to BRIDATOLdapLecteurBer for
 * parsing. Text search filters are turned into BER by BRIDATOLdapFiltreBer, and nonzero result
 * codes or malformed replies become BRIDATOLdapException. One request is in flight at a time: each
 * call sends, then blocks reading until its own response arrives.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace BRIDATO.Util
{
    /// <summary>Erreur renvoyée par l'annuaire (code de résultat LDAP, RFC 4511 § 4.1.9) ou erreur du protocole</summary>
    public class BRIDATOLdapException : Exception
    {
        /// <summary>
        /// Result codes the caller may test on Code; the values are those of RFC 4511 for
        /// noSuchObject, invalidCredentials and entryAlreadyExists.
        /// </summary>
        public const int PasDObjet = 32;
        public const int AuthentificationRefusee = 49;
        public const int DejaExistant = 68;

        /// <summary>
        /// The numeric code is kept apart from the text because the message only ends with it in
        /// parentheses, e.g. "Invalid Credentials (49)".
        /// </summary>
        public int Code { get; }

        public BRIDATOLdapException(int code, string message) : base(message + " (" + code + ")")
        {
            Code = code;
        }
    }

    /// <summary>Portée d'une recherche LDAP</summary>
    public enum BRIDATOLdapPortee
    {
        /// <summary>
        /// These values are sent as the ENUMERATED scope of the SearchRequest, so they must keep
        /// the RFC 4511 numbering of baseObject, singleLevel and wholeSubtree.
        /// </summary>
        Base = 0,
        UnNiveau = 1,
        SousArbre = 2
    }

    /// <summary>Une entrée trouvée : son DN et ses attributs (noms sans casse, valeurs en octets)</summary>
    public class BRIDATOLdapEntree
    {
        public string DN = "";
        /// <summary>
        /// Names are compared ignoring case, so "CN" and "cn" in one entry share a single list;
        /// values stay raw bytes so binary attributes survive.
        /// </summary>
        public readonly Dictionary<string, List<byte[]>> Attributs = new Dictionary<string, List<byte[]>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Valeurs texte (UTF-8) de l'attribut ; aucune s'il est absent</summary>
        public string[] Valeurs(string attribut)
        {
            if (!Attributs.TryGetValue(attribut, out List<byte[]> valeurs))
                return new string[0];
            // Each value is decoded as UTF-8 on its own; binary values turn into unreadable text
            // here and are better read from Attributs.
            return valeurs.ConvertAll(v => Encoding.UTF8.GetString(v)).ToArray();
        }

        /// <summary>
        /// Returns the first decoded value, or null when the attribute is missing or has no values,
        /// so callers can test for null.
        /// </summary>
        public string Premiere(string attribut)
        {
            string[] valeurs = Valeurs(attribut);
            return valeurs.Length > 0 ? valeurs[0] : null;
        }
    }

    /// <summary>Une modification d'attribut (ModifyRequest) : ajout, suppression ou remplacement de valeurs</summary>
    public class BRIDATOLdapModification
    {
        /// <summary>
        /// These numbers match the ModifyRequest operation ENUMERATED of RFC 4511 and are sent
        /// unchanged by Modifier.
        /// </summary>
        public const int Ajout = 0;
        public const int Suppression = 1;
        public const int Remplacement = 2;

        public int Operation;
        public string Attribut;
        /// <summary>
        /// An empty array is sent as an empty value set; with Suppression the directory then
        /// removes the whole attribute, and with Remplacement it clears it.
        /// </summary>
        public string[] Valeurs = new string[0];
    }

    /// <summary>
    /// Client LDAP v3 (RFC 4511) minimal sur une connexion TCP, synchrone et sans fil d'arrière-plan : liaison simple,
    /// recherche (filtres RFC 4515), ajout, modification, suppression, déliaison. Une requête à la fois ; la réponse est
    /// lue avant la requête suivante. Dispose envoie la déliaison et ferme la connexion.
    /// </summary>
    public sealed class BRIDATOLdapConnexion : IDisposable
    {
        private readonly TcpClient tcp;
        private readonly Stream flux;
        /// <summary>
        /// Last message ID used; it is incremented before each send, so the first request gets 1
        /// and ID 0, reserved for unsolicited notifications, is never sent.
        /// </summary>
        private int numero;

        public BRIDATOLdapConnexion(string hote, int port, int delaiMs = 30000)
        {
            // These timeouts bound each blocking read and write on the stream, so a silent
            // directory makes LireOctet or LireTout fail instead of hanging.
            tcp = new TcpClient { ReceiveTimeout = delaiMs, SendTimeout = delaiMs, NoDelay = true };
            try
            {
                // BeginConnect with a bounded wait gives a connect timeout, which the synchronous
                // Connect does not offer.
                IAsyncResult connexion = tcp.BeginConnect(hote, port, null, null);
                // The timeout exception is not a SocketException, so it reaches the bare catch
                // below, which closes the socket and rethrows it unchanged.
                if (!connexion.AsyncWaitHandle.WaitOne(delaiMs))
                    throw new BRIDATOLdapException(91, "Annuaire LDAP " + hote + ":" + port + " injoignable");
                // EndConnect raises a connect failure, such as a refused connection or an unknown
                // host, as a SocketException, which is turned into code 91 below.
                tcp.EndConnect(connexion);
            }
            catch (SocketException e)
            {
                // The socket is closed on every failure path, because a throwing constructor hands
                // the caller no object to dispose.
                tcp.Close();
                throw new BRIDATOLdapException(91, "Annuaire LDAP " + hote + ":" + port + " injoignable : " + e.Message);
            }
            catch
            {
                tcp.Close();
                throw;
            }
            // The stream is taken only once the connection is made; every later read and write
            // goes through it.
            flux = tcp.GetStream();
        }

        #region Opérations

        /// <summary>Liaison simple (dn et mot de passe) ; erreur si l'annuaire la refuse</summary>
        public void Lier(string dn, string motDePasse)
        {
            BRIDATOLdapBer demande = new BRIDATOLdapBer();
            // BindRequest body: version 3, the DN as name, then the password as context primitive
            // [0], which selects simple authentication.
            demande.Entier(3);
            demande.Texte(dn ?? "");
            demande.Primitif(0x80, Encoding.UTF8.GetBytes(motDePasse ?? ""));
            // 0x60 and 0x61 are the APPLICATION 0 and 1 tags of BindRequest and BindResponse; a
            // refused bind returns a nonzero code and throws, e.g. 49.
            Resultat(Envoyer(0x60, demande), 0x61);
        }

        /// <summary>Entrées du filtre sous la base, avec les attributs demandés (tous si aucun)</summary>
        public List<BRIDATOLdapEntree> Chercher(string baseDN, BRIDATOLdapPortee portee, string filtre, params string[] attributs)
        {
            BRIDATOLdapBer demande = new BRIDATOLdapBer();
            demande.Texte(baseDN ?? "");
            // The fields must follow the SearchRequest order: base, scope, derefAliases,
            // sizeLimit, timeLimit, typesOnly, filter, then attributes.
            demande.Enumere((int)portee);
            demande.Enumere(0); // derefAliases : jamais
            demande.Entier(0);  // pas de limite de nombre
            demande.Entier(0);  // ni de durée
            demande.Primitif(0x01, new byte[] { 0 }); // typesOnly faux
            // A null or blank filter falls back to (objectClass=*), which matches every entry; the
            // filter bytes are already encoded and are appended raw.
            demande.Ecrire(BRIDATOLdapFiltreBer.Encoder(string.IsNullOrWhiteSpace(filtre) ? "(objectClass=*)" : filtre));
            BRIDATOLdapBer liste = new BRIDATOLdapBer();
            foreach (string attribut in attributs ?? new string[0])
                liste.Texte(attribut);
            // An empty attribute list is still sent as an empty SEQUENCE, which the directory
            // reads as a request for all user attributes.
            demande.Construit(0x30, liste);
            // The ID is kept so that the loop below only accepts responses to this search.
            int id = Envoyer(0x63, demande);

            List<BRIDATOLdapEntree> entrees = new List<BRIDATOLdapEntree>();
            // A search answers with any number of entries (0x64) and references (0x73), then one
            // SearchResultDone (0x65), which ends the loop.
            while (true)
            {
                BRIDATOLdapLecteurBer operation = LireReponse(id, out int tag);
                if (tag == 0x64)
                {
                    BRIDATOLdapEntree entree = new BRIDATOLdapEntree { DN = operation.LireTexte() };
                    BRIDATOLdapLecteurBer attrs = operation.LireConstruit(0x30);
                    while (!attrs.Fin)
                    {
                        BRIDATOLdapLecteurBer attribut = attrs.LireConstruit(0x30);
                        string nom = attribut.LireTexte();
                        BRIDATOLdapLecteurBer valeurs = attribut.LireConstruit(0x31);
                        // When the directory lists an attribute twice, even with different case,
                        // the values are appended to one list rather than replacing the first.
                        if (!entree.Attributs.TryGetValue(nom, out List<byte[]> liste2))
                            entree.Attributs[nom] = liste2 = new List<byte[]>();
                        while (!valeurs.Fin)
                            liste2.Add(valeurs.LireOctets(0x04));
                    }
                    entrees.Add(entree);
                }
                else if (tag == 0x73)
                {
                    // référence vers un autre annuaire : non suivie
                }
                else if (tag == 0x65)
                {
                    // A nonzero result code throws here, so entries already collected are lost
                    // whenever the search ends in error, e.g. when a size limit is reached.
                    VerifierResultat(operation);
                    return entrees;
                }
                else
                    throw new BRIDATOLdapException(2, "Réponse LDAP inattendue à une recherche (0x" + tag.ToString("x2") + ")");
            }
        }

        /// <summary>Ajoute une entrée avec ses attributs</summary>
        public void Ajouter(string dn, IEnumerable<KeyValuePair<string, string[]>> attributs)
        {
            BRIDATOLdapBer demande = new BRIDATOLdapBer();
            // AddRequest body: the DN, then a SEQUENCE of attributes, each a SEQUENCE built by
            // Attribut from its name and its SET of values.
            demande.Texte(dn);
            BRIDATOLdapBer liste = new BRIDATOLdapBer();
            foreach (KeyValuePair<string, string[]> attribut in attributs)
                liste.Construit(0x30, Attribut(attribut.Key, attribut.Value));
            demande.Construit(0x30, liste);
            // 0x68 and 0x69 are the AddRequest and AddResponse tags; adding a DN that already
            // exists fails with code 68.
            Resultat(Envoyer(0x68, demande), 0x69);
        }

        /// <summary>Modifie les attributs d'une entrée (toutes les modifications ou aucune)</summary>
        public void Modifier(string dn, IEnumerable<BRIDATOLdapModification> modifications)
        {
            BRIDATOLdapBer demande = new BRIDATOLdapBer();
            demande.Texte(dn);
            BRIDATOLdapBer liste = new BRIDATOLdapBer();
            // Each change is a SEQUENCE of the operation ENUMERATED and the attribute with its
            // values, sent in the order given; the directory applies them as one unit.
            foreach (BRIDATOLdapModification m in modifications)
            {
                BRIDATOLdapBer changement = new BRIDATOLdapBer();
                changement.Enumere(m.Operation);
                changement.Construit(0x30, Attribut(m.Attribut, m.Valeurs));
                liste.Construit(0x30, changement);
            }
            demande.Construit(0x30, liste);
            Resultat(Envoyer(0x66, demande), 0x67);
        }

        /// <summary>Déliaison puis fermeture de la connexion</summary>
        public void Dispose()
        {
            try
            {
                // The unbind is attempted only while the socket reports being connected; it takes
                // a fresh ID and no reply is read.
                if (tcp.Connected)
                {
                    BRIDATOLdapBer message = new BRIDATOLdapBer();
                    message.Entier(++numero);
                    // UnbindRequest is primitive APPLICATION 2 (0x42) with empty NULL content.
                    message.Primitif(0x42, new byte[0]);
                    EnvoyerMessage(message);
                }
            }
            catch (Exception)
            {
                // connexion déjà coupée
            }
            // The stream and socket are closed even when sending the unbind failed, because the
            // catch above swallows that error.
            flux?.Dispose();
            tcp.Close();
        }

        #endregion

        #region Messages

        /// <summary>
        /// Builds the attribute shape shared by Ajouter and Modifier: the name as an OCTET STRING,
        /// then a SET (0x31) of string values; null values give an empty set.
        /// </summary>
        private static BRIDATOLdapBer Attribut(string nom, string[] valeurs)
        {
            BRIDATOLdapBer attribut = new BRIDATOLdapBer();
            attribut.Texte(nom);
            BRIDATOLdapBer ensemble = new BRIDATOLdapBer();
            foreach (string v in valeurs ?? new string[0])
                ensemble.Texte(v);
            attribut.Construit(0x31, ensemble);
            return attribut;
        }

        /// <summary>
        /// Puts a fresh message ID before the operation body, which sits under its APPLICATION tag,
        /// and sends it; the returned ID is what LireReponse waits for.
        /// </summary>
        private int Envoyer(int tagOperation, BRIDATOLdapBer operation)
        {
            int id = ++numero;
            BRIDATOLdapBer message = new BRIDATOLdapBer();
            message.Entier(id);
            message.Construit(tagOperation, operation);
            EnvoyerMessage(message);
            return id;
        }

        private void EnvoyerMessage(BRIDATOLdapBer message)
        {
            BRIDATOLdapBer enveloppe = new BRIDATOLdapBer();
            // The whole LDAPMessage is a SEQUENCE whose length is known only once the body is
            // built, so it is assembled in memory and written in one call.
            enveloppe.Construit(0x30, message);
            byte[] octets = enveloppe.Octets();
            flux.Write(octets, 0, octets.Length);
            // Flushing makes sure the request leaves before the caller blocks reading the reply.
            flux.Flush();
        }

        /// <summary>
        /// Reads the single reply of a non-search request, checks that it is the expected response
        /// type, then turns a nonzero result code into an exception.
        /// </summary>
        private void Resultat(int id, int tagAttendu)
        {
            BRIDATOLdapLecteurBer operation = LireReponse(id, out int tag);
            if (tag != tagAttendu)
                throw new BRIDATOLdapException(2, "Réponse LDAP inattendue (0x" + tag.ToString("x2") + ")");
            VerifierResultat(operation);
        }

        private static void VerifierResultat(BRIDATOLdapLecteurBer resultat)
        {
            // LDAPResult starts with resultCode (ENUMERATED 0x0A), matchedDN and
            // diagnosticMessage; an optional referral after them is left unread.
            int code = (int)resultat.LireEntier(0x0A);
            string dnTrouve = resultat.LireTexte();
            string message = resultat.LireTexte();
            // Example: code 32 with matchedDN "dc=ex" and an empty message gives "No Such Object
            // [dc=ex] (32)", the code suffix being added by the exception.
            if (code != 0)
                throw new BRIDATOLdapException(code, NomCode(code) + (message != "" ? " : " + message : "") + (dnTrouve != "" ? " [" + dnTrouve + "]" : ""));
        }

        /// <summary>
        /// Gives a name only to the codes listed; any other code gets a generic label, and its
        /// number still appears in the message.
        /// </summary>
        private static string NomCode(int code)
        {
            switch (code)
            {
                case 16: return "No Such Attribute";
                case 17: return "Undefined Attribute Type";
                case 19: return "Constraint Violation";
                case 20: return "Attribute Or Value Exists";
                case 21: return "Invalid Attribute Syntax";
                case 32: return "No Such Object";
                case 34: return "Invalid DN Syntax";
                case 48: return "Inappropriate Authentication";
                case 49: return "Invalid Credentials";
                case 50: return "Insufficient Access Rights";
                case 53: return "Unwilling To Perform";
                case 64: return "Naming Violation";
                case 65: return "Object Class Violation";
                case 66: return "Not Allowed On Non Leaf";
                case 68: return "Entry Already Exists";
                default: return "Erreur LDAP";
            }
        }

        /// <summary>Réponse suivante de la requête id : l'opération (tag et contenu)</summary>
        private BRIDATOLdapLecteurBer LireReponse(int id, out int tag)
        {
            // Messages whose ID differs from the one awaited are read in full and dropped, which
            // keeps the stream aligned on message boundaries.
            while (true)
            {
                int tagMessage = LireOctet();
                if (tagMessage != 0x30)
                    throw new BRIDATOLdapException(2, "Message LDAP mal formé");
                // The content is read completely before parsing, so a truncated message waits
                // until the read timeout or ends with code 81.
                byte[] contenu = new byte[LireLongueur()];
                LireTout(contenu);
                BRIDATOLdapLecteurBer message = new BRIDATOLdapLecteurBer(contenu, 0, contenu.Length);
                // The operation is read before the ID is checked; ID 0 marks an unsolicited
                // notification from the directory and is treated as a disconnection.
                int recu = (int)message.LireEntier(0x02);
                BRIDATOLdapLecteurBer operation = message.LireSuivant(out tag);
                if (recu == 0)
                    throw new BRIDATOLdapException(52, "L'annuaire a fermé la connexion");
                if (recu == id)
                    return operation;
            }
        }

        private int LireOctet()
        {
            // ReadByte returns -1 at end of stream, which happens when the directory has closed
            // the socket.
            int o = flux.ReadByte();
            if (o < 0)
                throw new BRIDATOLdapException(81, "Connexion LDAP fermée par l'annuaire");
            return o;
        }

        /// <summary>
        /// Decodes a BER length: a byte below 0x80 is the length itself; otherwise its low 7 bits
        /// count the big-endian length bytes that follow. Example: 0x82 0x01 0x2C gives 300.
        /// </summary>
        private int LireLongueur()
        {
            int premier = LireOctet();
            if (premier < 0x80)
                return premier;
            int n = premier & 0x7F;
            // A count of zero is the indefinite form, which LDAP does not use, and more than four
            // bytes would not fit an int.
            if (n == 0 || n > 4)
                throw new BRIDATOLdapException(2, "Longueur BER non prise en charge");
            int longueur = 0;
            for (int i = 0; i < n; i++)
                longueur = (longueur << 8) | LireOctet();
            return longueur;
        }

        private void LireTout(byte[] tampon)
        {
            int lus = 0;
            while (lus < tampon.Length)
            {
                // Read may return fewer bytes than asked, so the loop runs until the buffer is
                // full; a return of zero means the peer closed.
                int n = flux.Read(tampon, lus, tampon.Length - lus);
                if (n <= 0)
                    throw new BRIDATOLdapException(81, "Connexion LDAP fermée par l'annuaire");
                lus += n;
            }
        }

        #endregion
    }

    /// <summary>Écriture BER (règles DER des types utilisés par LDAP)</summary>
    internal sealed class BRIDATOLdapBer
    {
        /// <summary>
        /// Holds encoded elements in call order; a constructed element is made by encoding a child
        /// instance and embedding its bytes.
        /// </summary>
        private readonly MemoryStream octets = new MemoryStream();

        public byte[] Octets() => octets.ToArray();

        /// <summary>
        /// Appends bytes that are already BER-encoded, such as a filter from BRIDATOLdapFiltreBer,
        /// without adding a tag or length.
        /// </summary>
        public void Ecrire(byte[] deja) => octets.Write(deja, 0, deja.Length);

        /// <summary>
        /// Writes the tag, the length, then the content; the tag is a single byte, which covers
        /// every tag used here.
        /// </summary>
        public void Primitif(int tag, byte[] contenu)
        {
            octets.WriteByte((byte)tag);
            Longueur(contenu.Length);
            octets.Write(contenu, 0, contenu.Length);
        }

        /// <summary>
        /// The child's bytes are copied at this point, so anything written to the child afterwards
        /// is not included.
        /// </summary>
        public void Construit(int tag, BRIDATOLdapBer contenu) => Primitif(tag, contenu.Octets());

        public void Texte(string valeur) => Primitif(0x04, Encoding.UTF8.GetBytes(valeur ?? ""));

        public void Entier(long valeur) => Primitif(0x02, EntierOctets(valeur));

        public void Enumere(int valeur) => Primitif(0x0A, EntierOctets(valeur));

        /// <summary>
        /// Produces minimal big-endian two's complement: bytes are prepended until the rest is only
        /// sign extension and the top byte carries the right sign bit. Example: 128 gives 0x00
        /// 0x80, -1 gives 0xFF, 0 gives 0x00.
        /// </summary>
        private static byte[] EntierOctets(long valeur)
        {
            List<byte> o = new List<byte>();
            do
            {
                o.Insert(0, (byte)(valeur & 0xFF));
                valeur >>= 8;
            }
            while (!(valeur == 0 && (o[0] & 0x80) == 0) && !(valeur == -1 && (o[0] & 0x80) != 0));
            return o.ToArray();
        }

        /// <summary>
        /// Short form for lengths below 128; otherwise 0x80 plus the count of significant
        /// big-endian bytes. Example: 300 gives 0x82 0x01 0x2C.
        /// </summary>
        private void Longueur(int n)
        {
            if (n < 0x80)
            {
                octets.WriteByte((byte)n);
                return;
            }
            // The bytes are put in big-endian order on any machine and leading zeros are skipped;
            // n is at least 128 here, so at least one byte remains.
            byte[] o = BitConverter.GetBytes(n);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(o);
            int debut = 0;
            while (o[debut] == 0)
                debut++;
            octets.WriteByte((byte)(0x80 | (4 - debut)));
            octets.Write(o, debut, 4 - debut);
        }
    }

    /// <summary>Lecture BER d'un contenu déjà reçu</summary>
    internal sealed class BRIDATOLdapLecteurBer
    {
        /// <summary>
        /// Readers share one array: a child reader is a window from position to fin in the parent's
        /// bytes, so nothing is copied until LireOctets.
        /// </summary>
        private readonly byte[] octets;
        private int position;
        private readonly int fin;

        public BRIDATOLdapLecteurBer(byte[] octets, int debut, int longueur)
        {
            this.octets = octets;
            position = debut;
            fin = debut + longueur;
        }

        /// <summary>
        /// True once every element in this window has been read; it is the loop condition for
        /// SEQUENCE and SET contents.
        /// </summary>
        public bool Fin => position >= fin;

        /// <summary>Élément suivant : son tag et un lecteur de son contenu</summary>
        public BRIDATOLdapLecteurBer LireSuivant(out int tag)
        {
            if (position >= fin)
                throw new BRIDATOLdapException(2, "Message LDAP tronqué");
            // Only single-byte tags are read, which covers the tags LDAP uses.
            tag = octets[position++];
            int longueur = octets[position++];
            // Long-form lengths are decoded as in LireLongueur, but from the buffer instead of the
            // stream.
            if (longueur >= 0x80)
            {
                int n = longueur & 0x7F;
                longueur = 0;
                for (int i = 0; i < n; i++)
                    longueur = (longueur << 8) | octets[position++];
            }
            // Checks that the element fits inside this window, so a bad length cannot make the
            // reader run into bytes beyond its own element.
            if (longueur < 0 || position + longueur > fin)
                throw new BRIDATOLdapException(2, "Message LDAP tronqué");
            BRIDATOLdapLecteurBer contenu = new BRIDATOLdapLecteurBer(octets, position, longueur);
            // The parent skips the whole element at once, and the returned child reader is
            // consumed on its own.
            position += longueur;
            return contenu;
        }

        public BRIDATOLdapLecteurBer LireConstruit(int tagAttendu)
        {
            BRIDATOLdapLecteurBer contenu = LireSuivant(out int tag);
            if (tag != tagAttendu)
                throw new BRIDATOLdapException(2, "Message LDAP inattendu (0x" + tag.ToString("x2") + " au lieu de 0x" + tagAttendu.ToString("x2") + ")");
            return contenu;
        }

        public byte[] LireOctets(int tagAttendu)
        {
            BRIDATOLdapLecteurBer contenu = LireConstruit(tagAttendu);
            // Copies the content bytes out, so the value outlives the message buffer.
            byte[] valeur = new byte[contenu.fin - contenu.position];
            Array.Copy(octets, contenu.position, valeur, 0, valeur.Length);
            return valeur;
        }

        public string LireTexte() => Encoding.UTF8.GetString(LireOctets(0x04));

        public long LireEntier(int tagAttendu)
        {
            byte[] o = LireOctets(tagAttendu);
            // Sign-extends from the first byte by starting at -1 when its top bit is set. Example:
            // 0xFF 0x85 gives -123, and 0x00 0x80 gives 128.
            long valeur = o.Length > 0 && (o[0] & 0x80) != 0 ? -1 : 0;
            foreach (byte b in o)
                valeur = (valeur << 8) | b;
            return valeur;
        }
    }

    /// <summary>Filtre de recherche texte (RFC 4515) encodé en BER (RFC 4511 § 4.5.1.7)</summary>
    internal static class BRIDATOLdapFiltreBer
    {
        /// <summary>
        /// Accepts a filter with or without its outer parentheses, so "uid=x" becomes "(uid=x)"
        /// before parsing.
        /// </summary>
        public static byte[] Encoder(string filtre)
        {
            string f = filtre.Trim();
            if (!f.StartsWith("("))
                f = "(" + f + ")";
            int position = 0;
            BRIDATOLdapBer ber = new BRIDATOLdapBer();
            Filtre(f, ref position, ber);
            // Parsing stops after one complete filter, so leftovers such as "(a=1)(b=2)" are
            // rejected rather than ignored.
            if (position != f.Length)
                throw new ArgumentException("Filtre LDAP invalide : " + filtre);
            return ber.Octets();
        }

        /// <summary>
        /// Recursive descent over the filter grammar: p advances through f, and each filter writes
        /// its BER form into sortie.
        /// </summary>
        private static void Filtre(string f, ref int p, BRIDATOLdapBer sortie)
        {
            Attendre(f, ref p, '(');
            char c = p < f.Length ? f[p] : '\0';
            if (c == '&' || c == '|')
            {
                p++;
                BRIDATOLdapBer liste = new BRIDATOLdapBer();
                // Children of & and | are parsed while the next character opens a filter, so no
                // whitespace may stand between children or before the closing parenthesis.
                while (p < f.Length && f[p] == '(')
                    Filtre(f, ref p, liste);
                // And is context tag [0] (0xA0) and or is [1] (0xA1), each holding the set of
                // sub-filters; not is [2] (0xA2) with a single sub-filter.
                sortie.Construit(c == '&' ? 0xA0 : 0xA1, liste);
            }
            else if (c == '!')
            {
                p++;
                BRIDATOLdapBer un = new BRIDATOLdapBer();
                Filtre(f, ref p, un);
                sortie.Construit(0xA2, un);
            }
            else
                Element(f, ref p, sortie);
            Attendre(f, ref p, ')');
        }

        private static void Attendre(string f, ref int p, char c)
        {
            if (p >= f.Length || f[p] != c)
                throw new ArgumentException("Filtre LDAP invalide : " + f + " (« " + c + " » attendu en " + p + ")");
            p++;
        }

        /// <summary>
        /// Parses one simple item: the attribute name, then =, ~=, &gt;= or &lt;=, then the value
        /// up to the closing parenthesis.
        /// </summary>
        private static void Element(string f, ref int p, BRIDATOLdapBer sortie)
        {
            int debut = p;
            // The name ends at the first operator or parenthesis character; spaces around it are
            // trimmed, but spaces in the value are kept.
            while (p < f.Length && "=~<>()".IndexOf(f[p]) < 0)
                p++;
            string attribut = f.Substring(debut, p - debut).Trim();
            if (attribut == "" || p >= f.Length)
                throw new ArgumentException("Filtre LDAP invalide : " + f);
            // A colon would start an extensible match (attr:rule:=value), which this encoder does
            // not produce.
            if (attribut.IndexOf(':') >= 0)
                throw new ArgumentException("Filtre LDAP extensible non pris en charge : " + f);
            int tag;
            if (f[p] == '=')
                tag = 0xA3;
            else if (f[p] == '~' || f[p] == '>' || f[p] == '<')
            {
                // ~= is approxMatch [8], >= is greaterOrEqual [5] and <= is lessOrEqual [6]; a
                // plain = is equalityMatch [3].
                tag = f[p] == '~' ? 0xA8 : f[p] == '>' ? 0xA5 : 0xA6;
                p++;
                if (p >= f.Length || f[p] != '=')
                    throw new ArgumentException("Filtre LDAP invalide : " + f);
            }
            else
                throw new ArgumentException("Filtre LDAP invalide : " + f);
            p++;
            int debutValeur = p;
            while (p < f.Length && f[p] != ')')
            {
                // A raw parenthesis is not accepted in a value; it must be written as \28 or \29.
                if (f[p] == '(')
                    throw new ArgumentException("Filtre LDAP invalide : " + f);
                p++;
            }
            string valeur = f.Substring(debutValeur, p - debutValeur);

            BRIDATOLdapBer contenu = new BRIDATOLdapBer();
            contenu.Texte(attribut);
            // A value of exactly * is a presence test, encoded as primitive [7] holding only the
            // attribute name.
            if (tag == 0xA3 && valeur == "*")
            {
                sortie.Primitif(0x87, Encoding.UTF8.GetBytes(attribut));
                return;
            }
            // Any other * makes a substrings filter [4]: pieces are initial [0] if first, final
            // [2] if last, any [1] otherwise, and empty pieces are skipped. Example: "ab*c*d"
            // gives initial ab, any c, final d; "*c*" gives only any c.
            if (tag == 0xA3 && valeur.IndexOf('*') >= 0)
            {
                string[] morceaux = valeur.Split('*');
                BRIDATOLdapBer sous = new BRIDATOLdapBer();
                for (int i = 0; i < morceaux.Length; i++)
                {
                    if (morceaux[i] == "")
                        continue;
                    int t = i == 0 ? 0x80 : i == morceaux.Length - 1 ? 0x82 : 0x81;
                    sous.Primitif(t, Valeur(morceaux[i]));
                }
                contenu.Construit(0x30, sous);
                sortie.Construit(0xA4, contenu);
                return;
            }
            // Without a wildcard, the value joins the attribute in an AttributeValueAssertion
            // under the tag chosen above.
            contenu.Primitif(0x04, Valeur(valeur));
            sortie.Construit(tag, contenu);
        }

        /// <summary>Valeur d'assertion : échappements \XX décodés, texte en UTF-8</summary>
        private static byte[] Valeur(string v)
        {
            // Example: "a\2ab" gives bytes 0x61 0x2A 0x62; a backslash not followed by two hex
            // digits is kept as a literal character.
            MemoryStream o = new MemoryStream();
            for (int i = 0; i < v.Length; i++)
            {
                if (v[i] == '\\' && i + 2 < v.Length && Uri.IsHexDigit(v[i + 1]) && Uri.IsHexDigit(v[i + 2]))
                {
                    o.WriteByte(Convert.ToByte(v.Substring(i + 1, 2), 16));
                    i += 2;
                }
                else
                {
                    // Characters outside an escape are written as their UTF-8 bytes.
                    byte[] b = Encoding.UTF8.GetBytes(v[i].ToString());
                    o.Write(b, 0, b.Length);
                }
            }
            return o.ToArray();
        }
    }
}
