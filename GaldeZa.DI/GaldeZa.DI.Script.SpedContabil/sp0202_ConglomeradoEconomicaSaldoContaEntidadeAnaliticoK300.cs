/*
 * Wraps the sp_ConglomeradoEconomicoSaldoContaEntidadeAnaliticoK300 stored procedure. Its single
 * declared parameter, PeriodoK030, is an Int32 field that is read through GetInt32 and written by
 * assigning Value.
 */
using Obberel.DI;
using System;

namespace GaldeZa.DI.Script.SpedContabil
{
    public class sp0202_ConglomeradoEconomicoSaldoContaEntidadeAnaliticoK300 : TaxOneStoredProcedure
    {
        public struct FieldsName
        {
            public static readonly string PeriodoK030 = "PeriodoK030";
        }

        private TableAdapterField m_PeriodoK030 = new TableAdapterField(FieldsName.PeriodoK030, null, System.Data.DbType.Int32);


        public sp0202_ConglomeradoEconomicoSaldoContaEntidadeAnaliticoK300() : base("sp_ConglomeradoEconomicoSaldoContaEntidadeAnaliticoK300", "sp0202_ConglomeradoEconomicoSaldoContaEntidadeAnaliticoK300")
        {
        }

        public int PeriodoK030
        {
            get { return m_PeriodoK030.GetInt32(); }
            set { m_PeriodoK030.Value = value; }
        }

    }
}
