namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Microsoft Office tools: the Office URI scheme ("ms-word", "ms-excel"...) that opens a
    /// document of a given type in its desktop application.
    /// </summary>
    public static class BRIDATOMicrosoftOffice
    {
        /// <summary>
        /// Office URI scheme for a file type (extension, with or without its dot, any case), or an
        /// empty string when no Office application opens that type.
        /// </summary>
        public static string RecupererProtocolOffice(string type)
        {
            switch ((type ?? string.Empty).Trim().TrimStart('.').ToLowerInvariant())
            {
                case "doc":
                case "docx":
                case "docm":
                case "dot":
                case "dotx":
                case "dotm":
                case "rtf":
                case "odt":
                    return "ms-word";
                case "xls":
                case "xlsx":
                case "xlsm":
                case "xlsb":
                case "xlt":
                case "xltx":
                case "xltm":
                case "csv":
                case "ods":
                    return "ms-excel";
                case "ppt":
                case "pptx":
                case "pptm":
                case "pot":
                case "potx":
                case "potm":
                case "pps":
                case "ppsx":
                case "ppsm":
                case "odp":
                    return "ms-powerpoint";
                case "vsd":
                case "vsdx":
                case "vsdm":
                case "vss":
                case "vssx":
                case "vst":
                case "vstx":
                    return "ms-visio";
                case "mpp":
                case "mpt":
                    return "ms-project";
                case "pub":
                    return "ms-publisher";
                case "accdb":
                case "mdb":
                    return "ms-access";
                default:
                    return string.Empty;
            }
        }
    }
}
