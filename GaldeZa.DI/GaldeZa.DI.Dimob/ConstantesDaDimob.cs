/*
 * Holds DIMOB constants: record type codes R01 to R04, a document situation code, and a table from
 * month number to Portuguese month name.
 */
using System.Collections.Generic;

namespace GaldeZa.DI.Dimob
{
    public class ConstantesDaDimob
    {
        #region REGISTROS DA DIMOB

        public const string CADASTRO_REGISTRO_R01 = "R01";
        public const string LOCACAO_REGISTRO_R02 = "R02";
        public const string INCORPORACAO_REGISTRO_R03 = "R03";
        public const string INTERMEDIACAO_REGISTRO_R04 = "R04";
        public const string SituacaoDocumentoRegular = "00";

        #endregion

        /// <summary>
        /// Shared static table whose keys run from 1 to 12 (01 is just the int 1); indexing with 0
        /// or 13 throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<int, string> Meses = new Dictionary<int, string>() 
        { 
        {01,"Janeiro"},
        {02,"Fevereiro"},
        {03,"Março"},
        {04,"Abril"},
        {05,"Maio"},
        {06,"Junho"},
        {07,"Julho"},
        {08,"Agosto"},
        {09,"Setembro"},
        {10,"Outubro"},
        {11,"Novembro"},
        {12,"Dezembro"} 
        };

        #region Construtor

        public ConstantesDaDimob() { }

        #endregion
    }
}
