/*
 * Maps rows of the PisCofinsReceitaBlocoI table, each holding a code, a description, a validity
 * date range, a record name and a field number. Properties read and write the stored values
 * through typed getters. NumeroCampoEnumerador gives a typed view of the same stored NumeroCampo.
 * The nested structs hold the table name, column names and display labels, and ObterColunasExcel
 * builds a column map from the column names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Obberel.DI;
using GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Enumeradores.BlocoI;
using GaldeZa.Tipos;

namespace GaldeZa.DI.PisCofins.Settings
{
    public partial class PisCofinsReceitaBlocoI : TableAdapter
    {
        /// <summary>
        /// CopyBy takes its values from the instance passed in, so the argument must be an
        /// existing, populated instance.
        /// </summary>
        public PisCofinsReceitaBlocoI(PisCofinsReceitaBlocoI pisCofinsReceitaBlocoI)
        {
            CopyBy(pisCofinsReceitaBlocoI);
        }

        #region Values
        public int Id { get => m_Id.GetInt32(); set => m_Id.Value = value; }

        public string Codigo { get => m_Codigo.GetString(); set => m_Codigo.Value = value; }
        public string Descricao { get => m_Descricao.GetString(); set => m_Descricao.Value = value; }
        public DateTime DataInicio { get => m_DataInicio.GetDateTime(); set => m_DataInicio.Value = value; }
        public DateTime DataFim { get => m_DataFim.GetDateTime(); set => m_DataFim.Value = value; }
        public string Registro { get => m_Registro.GetString(); set => m_Registro.Value = value; }
        /// <summary>
        /// No separate storage: the getter casts NumeroCampo to NumeroCampoEnum, and the setter
        /// converts the enum back to int. A stored number with no matching enum member still casts
        /// without error.
        /// </summary>
        public NumeroCampoEnum NumeroCampoEnumerador { get => (NumeroCampoEnum)NumeroCampo; set => NumeroCampo = value.To<int>(); }
        public int NumeroCampo { get => m_NumeroCampo.GetInt32(); set => m_NumeroCampo.Value = value; }
        #endregion

        #region DEFINITIONS
        public struct Definition
        {
            public static readonly string TableName = "PisCofinsReceitaBlocoI";
        }
        /// <summary>
        /// Column names are literal strings, so they must match the database columns exactly.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";

            public static readonly string Codigo = "Codigo";
            public static readonly string Descricao = "Descricao";
            public static readonly string DataInicio = "DataInicio";
            public static readonly string DataFim = "DataFim";
            public static readonly string Registro = "Registro";
            public static readonly string NumeroCampo = "NumeroCampo";
        }

        /// <summary>
        /// Labels with accents and spaces, kept apart from the plain ASCII column names in
        /// FieldsName.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";

            public static readonly string Codigo = "Código";
            public static readonly string Descricao = "Descrição";
            public static readonly string DataInicio = "Data de Início";
            public static readonly string DataFim = "Data de Fim";
            public static readonly string Registro = "Registro";
            public static readonly string NumeroCampo = "Numero do Campo";
        }
        #endregion

        /// <summary>
        /// Maps each of the seven column names to itself in a new dictionary on every call. The
        /// keys are distinct, so the initializer never throws on a duplicate.
        /// </summary>
        public static Dictionary<string, string> ObterColunasExcel()
        {
            return new Dictionary<string, string>
            {
                {FieldsName.Id, FieldsName.Id},
                {FieldsName.Codigo, FieldsName.Codigo},
                {FieldsName.Descricao, FieldsName.Descricao},
                {FieldsName.DataInicio, FieldsName.DataInicio},
                {FieldsName.DataFim, FieldsName.DataFim},
                {FieldsName.Registro, FieldsName.Registro},
                {FieldsName.NumeroCampo, FieldsName.NumeroCampo},
            };
        }
    }

}
