/*
 * Reads and saves DimeSCSetting rows through the table query layer. It checks whether an active
 * setting's period already has a row for the same entity. It loads the previous month's setting,
 * or just its Reg36 lines, and stores the social fund and FUMDES credit values.
 */
using System.Collections.Generic;
using System.Linq;
using Obberel.DI;
using GaldeZa.DI.DIME.Settings;

namespace GaldeZa.DI.DIME
{
    public class DIMEServico
    {
        public bool JaExisteDIMENoMesmoPeriodoParaAEntidade(DimeSCSetting dimeSCSetting)
        {
            // A setting that is not Active returns false without querying.
            if (dimeSCSetting.StateRecord != eState.Active)
            {
                return false;
            }

            var tableRegitry = DBGaldeZa.CreateObject<DimeSCSetting>();

            var query = new TableQuery(tableRegitry);
            // Any row for the same entity whose DataInicial falls between this setting's start and
            // end dates counts as an existing DIME.
            query.Where.Add(new QueryParam(tableRegitry.Collumns[DimeSCSetting.FieldsName.DataInicial], eCondition.Between, dimeSCSetting.DataInicial, dimeSCSetting.DataFinal));
            query.Where.Add(new QueryParam(tableRegitry.Collumns[DimeSCSetting.FieldsName.EntidadeId], eCondition.Equal, dimeSCSetting.EntidadeId));
            var dimesSC = tableRegitry.FillCollection<DimeSCSetting>(query).ToList();
            return dimesSC.Any();
        }

        public List<ConfiguracaoDimeReg36> ObterRegistros36Anteriores(DimeSCSetting dimeSCSettingPeriodoAtual)
        {
            // Both ends move back one month. For example 01/03–31/03 becomes 01/02–28/02, because
            // AddMonths clamps day 31.
            var dataInicial = dimeSCSettingPeriodoAtual.DataInicial.AddMonths(-1);
            var dataFinal = dimeSCSettingPeriodoAtual.DataFinal.AddMonths(-1);

            var tableReg = DBGaldeZa.CreateObject<Settings.DimeSCSetting>();

            var query = new TableQuery(tableReg);
            query.Where.Add(new QueryParam(tableReg.Collumns[Settings.DimeSCSetting.FieldsName.DataInicial], eCondition.Between, dataInicial, dataFinal));
            query.Where.Add(new QueryParam(tableReg.Collumns[Settings.DimeSCSetting.FieldsName.EntidadeId], eCondition.Equal, dimeSCSettingPeriodoAtual.EntidadeId));
            // Only the first matching row is used.
            var dimeSc =
                tableReg.FillCollection<Settings.DimeSCSetting>(query).FirstOrDefault();

            if(dimeSc == null)
            {
                // With no previous row, the method returns an empty list rather than null.
                return new List<ConfiguracaoDimeReg36>();
            }

            // PreencherLinhas is called before ConfiguracoesDimeReg36 is read.
            dimeSc.PreencherLinhas();
            return dimeSc.ConfiguracoesDimeReg36;
        }

        public DimeSCSetting ObterDimeSettingAnterior(DimeSCSetting dimeSCSettingPeriodoAtual)
        {
            var dataInicial = dimeSCSettingPeriodoAtual.DataInicial.AddMonths(-1);
            var dataFinal = dimeSCSettingPeriodoAtual.DataFinal.AddMonths(-1);

            var tableReg = DBGaldeZa.CreateObject<Settings.DimeSCSetting>();

            var query = new TableQuery(tableReg);
            query.Where.Add(new QueryParam(tableReg.Collumns[Settings.DimeSCSetting.FieldsName.DataInicial], eCondition.Between, dataInicial, dataFinal));
            query.Where.Add(new QueryParam(tableReg.Collumns[Settings.DimeSCSetting.FieldsName.EntidadeId], eCondition.Equal, dimeSCSettingPeriodoAtual.EntidadeId));
            var dimeSc =
                tableReg.FillCollection<Settings.DimeSCSetting>(query).FirstOrDefault();

            if (dimeSc == null)
            {
                // With no previous row, the method returns a new DimeSCSetting with default values
                // instead of null.
                return new DimeSCSetting();
            }

            dimeSc.PreencherLinhas();
            return dimeSc;
        }

        public void SalvarValorFundoSocialCredor(DimeSCSetting dimeSCSetting, decimal valorApurado)
        {
            // Both save methods follow the same order: SetModifyState first, then assign the
            // value, then Update.
            dimeSCSetting.SetModifyState();
            dimeSCSetting.ValorFundoSocialCredor = valorApurado;
            dimeSCSetting.Update();
        }

        public void SalvarValorFumdesCredor(DimeSCSetting dimeSCSetting, decimal valorApurado)
        {
            dimeSCSetting.SetModifyState();
            dimeSCSetting.ValorFumdesCredor = valorApurado;
            dimeSCSetting.Update();
        }
    }
}
