/*
 * Maps one row of the RegistroDlpaDmpl table: an aggregation code line under a
 * DemonstracaoDeResultadosPeriodo, linked by PeriodoId. It holds the code, its description and an
 * explanatory note. It owns the FatoContabil rows whose DlpaDmplId matches its Id. Before removal
 * it deletes all of them, so deleting a period cascades through this class down to those rows.
 * ObterPeriodo and ObterFatosContabeis query the database each time they are called.
 */
using System.Collections.Generic;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.SpedContabil.DemonstracaoDeResultado
{
    public class RegistroDlpaDmpl : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "RegistroDlpaDmpl";
        }

        /// <summary>
        /// Column names. DemonstracaoDeResultadosPeriodo filters on FieldsName.PeriodoId to find
        /// these rows.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string PeriodoId = "PeriodoId";
            public static readonly string CodigoAglutinacao = "CodigoAglutinacao";
            public static readonly string DescCodigoAglutinacao = "DescCodigoAglutinacao";
            public static readonly string NotaExplicativa = "NotaExplicativa";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string PeriodoId = "PeriodoId";
            public static readonly string CodigoAglutinacao = "Código de Aglutinação";
            public static readonly string DescCodigoAglutinacao = "Desc. do Código de Aglutinacao";
            public static readonly string NotaExplicativa = "Nota Explicativa";
        }

        private readonly TableAdapterField m_Id
            = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);

        private readonly TableAdapterField m_PeriodoId
            = new TableAdapterField(FieldsName.PeriodoId, FieldsDescription.PeriodoId, DbType.Int32);

        private readonly TableAdapterField m_CodigoAglutinacao
            = new TableAdapterField(FieldsName.CodigoAglutinacao, FieldsDescription.CodigoAglutinacao, 30);

        private readonly TableAdapterField m_DescCodigoAglutinacao
            = new TableAdapterField(FieldsName.DescCodigoAglutinacao, FieldsDescription.DescCodigoAglutinacao, 200);

        /// <summary>
        /// NotaExplicativa is a string field of size 12.
        /// </summary>
        private readonly TableAdapterField m_NotaExplicativa
            = new TableAdapterField(FieldsName.NotaExplicativa, FieldsDescription.NotaExplicativa, 12);

        /// <summary>
        /// The remove hook is the only event handler. Adds and updates go through with no
        /// validation here.
        /// </summary>
        public RegistroDlpaDmpl() : base(Definition.TableName, false)
        {
            OnBeforeRemove += RegistroDlpaDmpl_OnBeforeRemove;
        }

        /// <summary>
        /// Deletes each child FatoContabil before this row. It also runs when a parent period is
        /// removed, because the period's handler calls Remove on each of these rows.
        /// </summary>
        private void RegistroDlpaDmpl_OnBeforeRemove(object sender, TableAdapterEventArgs e)
        {
            ObterFatosContabeis.ForEach(c => c.Remove());
        }

        public int Id
        {
            get => m_Id.GetInt32();
            set => m_Id.Value = value;
        }

        public int PeriodoId
        {
            get => m_PeriodoId.GetInt32();
            set => m_PeriodoId.Value = value;
        }

        public string CodigoAglutinacao
        {
            get => m_CodigoAglutinacao.GetString();
            set => m_CodigoAglutinacao.Value = value;
        }

        public string DescCodigoAglutinacao
        {
            get => m_DescCodigoAglutinacao.GetString();
            set => m_DescCodigoAglutinacao.Value = value;
        }

        public string NotaExplicativa
        {
            get => m_NotaExplicativa.GetString();
            set => m_NotaExplicativa.Value = value;
        }

        public DemonstracaoDeResultadosPeriodo ObterPeriodo() 
            => DBTaxOne.GetByKey<DemonstracaoDeResultadosPeriodo>(PeriodoId);

        /// <summary>
        /// Returns every FatoContabil whose DlpaDmplId equals this row's Id, fetched anew on each
        /// read.
        /// </summary>
        public List<FatoContabil> ObterFatosContabeis => DBTaxOne.GetAll<FatoContabil>(new KeyValuePair<string, object>(FatoContabil.FieldsName.DlpaDmplId, Id));
    }
}
