/*
 * Wraps one Excel helper object for a caller that reads each result as a bool and any failure text
 * from the inherited errDernierMessageErreur field. Each public method first clears that field,
 * then turns any exception into false with the exception's message.
 */
using BRIDATO.Util;
using System;
using System.IO;
using System.Linq;

namespace ProxyWdl
{
    /// <summary>
    /// Proxy class create to use BRIDATOExcel in Windev
    /// </summary>
    public class ProxyExcel : ProxyBRIDATOLog
    {
        /// <summary>
        /// Created once in the constructor and shared by both methods.
        /// </summary>
        private BRIDATOExcel excel;

        /// <summary>
        /// Construct ProxyExcel
        /// </summary>
        public ProxyExcel()
        {
            this.excel = new BRIDATOExcel();
        }

        /// <summary>
        /// Check if the excelfile contains a macro
        /// </summary>
        public bool PossedeMacro(string sFilePath)
        {
            // Cleared first so a message left by an earlier failed call is not read after a
            // success.
            this.errDernierMessageErreur = "";

            try
            {
                var fileInfo = new FileInfo(sFilePath);

                if (!fileInfo.Exists)
                {
                    this.errDernierMessageErreur = "Le fichier spécifié n'existe pas.";
                    return false;
                }

                // The extension is lowered first, so ".XLSM" passes; a file that fails this check
                // is rejected before the Excel helper is called.
                if (!new[] { ".xls", ".xlsm" }.Any(fileInfo.Extension.ToLower().Contains))
                {
                    this.errDernierMessageErreur = "Le fichier spécifié n'est pas un document Excel prenant en charge les macros.";
                    return false;
                }

                return excel.PossedeMacro(fileInfo);
            }
            catch (Exception ex)
            {
                this.errDernierMessageErreur = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Ferme correctement l'application excel
        /// </summary>
        public bool QuitExcel()
        {
            this.errDernierMessageErreur = "";

            try
            {
                // The helper's own result is returned unchanged; only an exception becomes false.
                return excel.Quit();
            }
            catch (Exception ex)
            {
                this.errDernierMessageErreur = ex.Message;
                return false;
            }
        }
    }
}
