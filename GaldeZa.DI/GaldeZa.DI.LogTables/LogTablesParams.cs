using System.Collections.Generic;

namespace GaldeZa.DI.LogTables
{
    /// <summary>
    /// Settings holder; both column lists start as null, since nothing here creates them.
    /// </summary>
    public class LogTablesParams
    {
        /// <summary>
        /// Colunas cujos valores serão mascarados nos logs
        /// </summary>
        public List<string> EncryptColumns { set; get; }

        /// <summary>
        /// Colunas que serão ocultadas dos logs
        /// </summary>
        public List<string> HideColumns { set; get; }

        /// <summary>
        /// Coluna KeyField e Valor para consulta na base de log
        /// </summary>
        public KeyValuePair<string,object> ColumnToConsultAndValue { set; get; }
    }
}
