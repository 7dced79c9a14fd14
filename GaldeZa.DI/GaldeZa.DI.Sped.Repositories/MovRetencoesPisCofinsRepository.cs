/*
 * Loads PIS/COFINS withholding movements for one establishment and period in two steps. GetAll
 * first runs the sp0500_GetRetencoesPisCofins procedure object with the establishment and date
 * range. GetByCurrentUser then reads the RetencoesPisCofins table, filtered by this machine's
 * name, the Usuario value taken from the procedure object and the establishment.
 * GetRetencoesPisCofins turns each matching DataRow into a MovimentoPisCofinsRet. The steps must
 * run in this order, because the table query only sees what is stored once Execute has returned.
 */
#region

using System.Collections.Generic;
using System.Data;
using Obberel.DI;
using Microsoft.SqlServer.Server;
using Obberel.ApplicationBlocks.Core.Data;
using GaldeZa.DI.PisCofins;
using GaldeZa.DI.Script;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.TabelasTemporarias;
using System;
using GaldeZa.DI.Spd;
using GaldeZa.DI.Operacao;
using GaldeZa.DI.EFDContribuicoes;

#endregion

namespace GaldeZa.DI.Sped.Repositories
{
    public class MovRetencoesPisCofinsRepository : IPisCofinsRetRepository
    {
        #region Methods

        public List<MovimentoPisCofinsRet> GetAll(int estabelecimento,DateTime dataInicial,DateTime dataFinal)
        {
            // Usuario is never assigned here; it is read back from this same object after Execute,
            // so the instance must be kept rather than recreated.
            var spBuscaMovSpedFilter = DBTaxOne.CreateObject<sp0500_GetRetencoesPisCofins>();
            spBuscaMovSpedFilter.Entidade = estabelecimento;
            spBuscaMovSpedFilter.DataIni = dataInicial;
            spBuscaMovSpedFilter.DataFin = dataFinal;
            spBuscaMovSpedFilter.Execute();

            var result = GetByCurrentUser(spBuscaMovSpedFilter.Usuario, estabelecimento);            
            return result;
        }

        private List<MovimentoPisCofinsRet> GetByCurrentUser(int pUserId, int pEstabelecimento)
        {
            var MovRetencoesPisCofinsRepository = new List<MovimentoPisCofinsRet>();            
            var retencoesPisCofins = DBTaxOne.CreateObject<RetencoesPisCofins>();

            var query = new TableQuery(retencoesPisCofins);
            // Rows are scoped by Environment.MachineName, user and establishment, so two users, or
            // one user on two computers, each see only their own rows.
            query.Where.Add(new QueryParam(retencoesPisCofins.Collumns[RetencoesPisCofins.FieldsName.Computador], Environment.MachineName));
            query.Where.Add(new QueryParam(retencoesPisCofins.Collumns[RetencoesPisCofins.FieldsName.Usuario], pUserId));
            query.Where.Add(new QueryParam(retencoesPisCofins.Collumns[RetencoesPisCofins.FieldsName.Entidade], pEstabelecimento));

            var table = retencoesPisCofins.GetData(query);
            // An empty result table yields an empty list, not null.
            foreach (DataRow dataRow in table.Rows)
            {
                MovRetencoesPisCofinsRepository.Add(GetRetencoesPisCofins(dataRow));
            }

            return MovRetencoesPisCofinsRepository;
        }

        /// <summary>
        /// Column names come from MovimentoPisCofinsRet.FieldsName although the rows come from the
        /// RetencoesPisCofins table, so both must use the same names. Field&lt;int&gt;,
        /// Field&lt;DateTime&gt; and Field&lt;decimal&gt; throw InvalidCastException on a DBNull
        /// cell or a column of another type, while Field&lt;string&gt; yields null for DBNull. One
        /// bad row therefore aborts the whole list.
        /// </summary>
        private MovimentoPisCofinsRet GetRetencoesPisCofins(DataRow movPisCofins)
        {
            return new MovimentoPisCofinsRet
            {
                Entidade = movPisCofins.Field<int>        (MovimentoPisCofinsRet.FieldsName.Entidade),
                RazaoSocial = movPisCofins.Field<string>  (MovimentoPisCofinsRet.FieldsName.RazaoSocial),     
                ObjType = movPisCofins.Field<int>         (MovimentoPisCofinsRet.FieldsName.ObjType),
                DocEntry = movPisCofins.Field<int>        (MovimentoPisCofinsRet.FieldsName.DocEntry),
                Serial = movPisCofins.Field<string>       (MovimentoPisCofinsRet.FieldsName.Serial),
                Cardcode = movPisCofins.Field<string>     (MovimentoPisCofinsRet.FieldsName.Cardcode),
                CardName = movPisCofins.Field<string>     (MovimentoPisCofinsRet.FieldsName.CardName),
                IndicadorNatureza = movPisCofins.Field<string> (MovimentoPisCofinsRet.FieldsName.IndicadorNatureza),
                DtRetencao = movPisCofins.Field<DateTime> (MovimentoPisCofinsRet.FieldsName.DtRetencao),
                BaseRet = movPisCofins.Field<decimal>     (MovimentoPisCofinsRet.FieldsName.BaseRet),
                TotalRet = movPisCofins.Field<decimal>    (MovimentoPisCofinsRet.FieldsName.TotalRet),
                CodigoReceita = movPisCofins.Field<string> (MovimentoPisCofinsRet.FieldsName.CodigoReceita),
                IndNatRec = movPisCofins.Field<string> (MovimentoPisCofinsRet.FieldsName.IndNatRec),
                CNPJ = movPisCofins.Field<string> (MovimentoPisCofinsRet.FieldsName.CNPJ),
                VLRetPis = movPisCofins.Field<decimal> (MovimentoPisCofinsRet.FieldsName.VLRetPis),
                VLRetCofins = movPisCofins.Field<decimal> (MovimentoPisCofinsRet.FieldsName.VLRetCofins),
                VLRetCsll = movPisCofins.Field<decimal>       (MovimentoPisCofinsRet.FieldsName.VLRetCsll),
                VLRetIr = movPisCofins.Field<decimal>       (MovimentoPisCofinsRet.FieldsName.VLRetIr),
                IndDec = movPisCofins.Field<string>(MovimentoPisCofinsRet.FieldsName.IndDec),
                PrjCode = movPisCofins.Field<string> (MovimentoPisCofinsRet.FieldsName.PrjCode)
            };
        }


        #endregion


    }
}
