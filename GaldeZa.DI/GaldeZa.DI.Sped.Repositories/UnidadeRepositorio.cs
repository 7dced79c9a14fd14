/*
 * Loads Unidade records for an establishment. GetAll runs the sp0008_GetUnidades procedure object,
 * then GetUnidades reads the Unidades table rows for this machine and for the Usuario read back
 * from the procedure object. GetItem maps each of those rows into a Unidade.
 */
using System.Collections.Generic;
using System.Data;
using Obberel.ApplicationBlocks.Core.Data;

namespace GaldeZa.DI.Sped.Repositories
{
    #region

    using System;
    using System.Data;
    using Obberel.DI;
    using GaldeZa.DI.Script;
    using GaldeZa.DI.TabelasTemporarias;
    using TaxOne.Tipos;

    #endregion

    public class UnidadeRepositorio : IUnidadeRepository
    {
        #region Methods

        public List<Unidade> GetAll(int estabelecimento)
        {
            var einvSrv = DBTaxOne.CreateObject<sp0008_GetUnidades>();
            einvSrv.Entidade = estabelecimento;
            einvSrv.Execute(false);
            // The Usuario value is available only after Execute, so the read must follow it.
            return GetUnidades(einvSrv.Usuario, estabelecimento);
        }

        private List<Unidade> GetUnidades(int userId, int estabelecimento)
        {
            var item = new List<Unidade>();
            var tblUnidades = DBTaxOne.CreateObject<Unidades>();

            var query = new TableQuery(tblUnidades);
            query.Where.Add(new QueryParam(tblUnidades.Collumns[Unidades.FieldsName.Computador], Environment.MachineName));
            // Only computer and user filter the read; rows are not restricted by establishment.
            query.Where.Add(new QueryParam(tblUnidades.Collumns[Unidades.FieldsName.Usuario], userId));

            var table = tblUnidades.GetData(query);
            foreach (DataRow dataRow in table.Rows)
            {
                item.Add(GetItem(dataRow, estabelecimento));
            }

            return item;
        }

        private Unidade GetItem(DataRow dataRow, int estabelecimento)
        {
            var item = new Unidade()
            {
                EstabelecimentoId = estabelecimento,
                Codigo = dataRow.Field<string>(Unidades.FieldsName.Unidade),
                Descricao = dataRow.Field<string>(Unidades.FieldsName.Descricao),
            };

            return item;
        }

        #endregion
    }
}
