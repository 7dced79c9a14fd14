/*
 * Fetches the inventory records for one establishment and date. A stored-procedure object is run
 * first, then the Inventario table is read. The read is filtered to this machine's name, the user
 * number the procedure object reports after it runs, and the establishment.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Fiscal;
using GaldeZa.DI.Script;
using Obberel.DI;
using Obberel.DI.B1;
using GaldeZa.DI.Base;
using GaldeZa.DI.TabelasTemporarias;
using Environment = System.Environment;

namespace GaldeZa.DI.Sped.Repositories
{
    public class InventarioRepository : IInventarioRepository
    {
        /// <summary>
        /// Retorna os registros de inventario do estabelecimento na data informada,
        /// gerados para o computador e usuario atuais.
        /// </summary>
        public List<Inventario> GetAll(int pEstabelecimento, DateTime pDataInventario)
        {
            var lSP = DBGaldeZa.CreateObject<sp0007_1_GetInventario>();
            lSP.Entidade = pEstabelecimento;
            lSP.Data = pDataInventario;
            // Execute must run before GetByCurrentUser, because lSP.Usuario is read from the
            // procedure object only after this call.
            lSP.Execute(false);

            return GetByCurrentUser(lSP.Usuario,pEstabelecimento);
        }

        private List<Inventario> GetByCurrentUser(int pUsuario, int pEstabelecimento)
        {
            var lTabela = DBGaldeZa.CreateObject<Inventario>();

            var lQuery = new TableQuery(lTabela, false);

            // All three filters are added to the same Where list, so a row must match the local
            // machine name, the user and the establishment to be returned.
            lQuery.Where.Add(new QueryParam(lTabela.Collumns[Inventario.FieldsName.Computador], Environment.MachineName));
            lQuery.Where.Add(new QueryParam(lTabela.Collumns[Inventario.FieldsName.Usuario], pUsuario));
            lQuery.Where.Add(new QueryParam(lTabela.Collumns[Inventario.FieldsName.Entidade], pEstabelecimento));            

            return lTabela.FillCollection<Inventario>(lQuery, null);
        }
    }
}
