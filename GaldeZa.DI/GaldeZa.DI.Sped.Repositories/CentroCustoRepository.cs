/*
 * Reads cost centres for an establishment from a dimension table filtered by computer name and
 * user. GetAll runs the dimension procedure object for the establishment. It then filters the
 * table by the current machine name and the user ID that the procedure object reports, so the
 * procedure must execute before the table is read. Each matching row becomes a cost centre with a
 * code and a name. The other public pair splits these steps and lets the caller supply the
 * computer and user.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Obberel.DI;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories.Interfaces;
using GaldeZa.DI.TabelasTemporarias;
using GaldeZa.DI.Script;

namespace GaldeZa.DI.Sped.Repositories
{
    public class CentroCustoRepository: ICentroCustoRepository
    {
        public List<CentroCusto> GetAll(int estabelecimento)
        {
            var dimensao = DBTaxOne.CreateObject<sp0047_GetDimensao>();
            dimensao.Entidade = estabelecimento;
            dimensao.Execute(false);
            // Usuario is read from the procedure object after Execute, so it is the value that run
            // reports, not a value passed in.
            return GetDimensoes(dimensao.Usuario);
        }

        private List<CentroCusto> GetDimensoes(int userId)
        {
            var ret = new List<CentroCusto>();

            var tab = DBTaxOne.CreateObject<Dimensao>();

            var query = new TableQuery(tab, false);
            query.Where.Add(new QueryParam(tab.Collumns[Dimensao.FieldsName.Computador], Environment.MachineName));
            query.Where.Add(new QueryParam(tab.Collumns[Dimensao.FieldsName.Usuario], userId));

            foreach (DataRow r in tab.GetData(query).Rows)
            {
                ret.Add(GetCentroCusto(r));
            }

            return ret;
        }

        private static CentroCusto GetCentroCusto(DataRow dataRow)
        {
            var centroCusto = new CentroCusto
            {
                Codigo = dataRow.Field<string>(Dimensao.FieldsName.OcrCode),
                Nome = dataRow.Field<string>(Dimensao.FieldsName.OcrName),
                DataAlteracao = DateTime.MinValue.Date
            };

            return centroCusto;
        }

        public void AtualizarMovimentacaoDentroCeCusto(string computador, int usuario, int entidadeId)
        {
            var dimensao = DBTaxOne.CreateObject<sp0047_GetDimensao>();
            dimensao.Entidade = entidadeId;
            dimensao.Execute(false);
        }
        public List<CentroCusto> ObterCentroCustos(string computador, int usuario, int entidadeId)
        {
            var ret = new List<CentroCusto>();
            var tab = DBTaxOne.CreateObject<Dimensao>();

            var query = new TableQuery(tab, false);
            // Unlike GetDimensoes, the machine name comes from the caller, so rows stored for
            // another computer can be read.
            query.Where.Add(new QueryParam(tab.Collumns[Dimensao.FieldsName.Computador], computador));
            query.Where.Add(new QueryParam(tab.Collumns[Dimensao.FieldsName.Usuario], usuario));

            foreach (DataRow r in tab.GetData(query).Rows)
            {
                ret.Add(GetCentroCusto(r));
            }
            return ret;
        }
    }
}
