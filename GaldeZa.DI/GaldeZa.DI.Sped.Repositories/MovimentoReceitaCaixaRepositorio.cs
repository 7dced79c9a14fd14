/*
 * Loads cash-basis revenue movements for one establishment and period. GetAll configures the
 * sp0501_GetReceitaCaixa procedure object with the establishment, date range and a date-type
 * value, then runs it. GetByCurrentUser then reads the MovReceitaCaixa table, filtered by this
 * machine's name, the Usuario read back from the procedure object and the establishment.
 * GetMovReceitaCaixa maps each DataRow, column by column, into a MovimentoReceitaCaixa. The read
 * must follow Execute, because the query only sees rows present after the procedure has run.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using Obberel.DI;
using Obberel.Framework;
using GaldeZa.DI.EFDReinf;
using GaldeZa.DI.Script;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.TabelasTemporarias;

#endregion

namespace GaldeZa.DI.Sped.Repositories
{
    public class MovimentoReceitaCaixaRepositorio : IMovimentoReceitaCaixaRepository
    {
        #region Methods

        public List<MovimentoReceitaCaixa> GetAll(int estabelecimento, TipoDataReceitaCaixaEnum tipoData, DateTime dataInicial, DateTime dataFinal)
        {
            var spBuscaMovReceitaCaixa = DBTaxOne.CreateObject<sp0501_GetReceitaCaixa>();
            spBuscaMovReceitaCaixa.Entidade = estabelecimento;
            spBuscaMovReceitaCaixa.DataIni = dataInicial;
            spBuscaMovReceitaCaixa.DataFin = dataFinal;
            // The enum is sent as its underlying integer, so renumbering TipoDataReceitaCaixaEnum
            // members changes what the procedure receives; a value with no defined member is
            // passed through unchanged as well.
            spBuscaMovReceitaCaixa.TipoDt = (int)tipoData;
            spBuscaMovReceitaCaixa.Execute();

            // Usuario is not set in this method but read back from the procedure object after
            // Execute, so the same instance must be reused for the filter.
            var result = GetByCurrentUser(spBuscaMovReceitaCaixa.Usuario, estabelecimento);
            return result;
        }

        private List<MovimentoReceitaCaixa> GetByCurrentUser(int pUserId, int pEstabelecimento)
        {
            // A new list is built on each call, so callers can change it without affecting later
            // results.
            var movimetosReceitaCaixa = new List<MovimentoReceitaCaixa>();            
            var mec = DBTaxOne.CreateObject<MovReceitaCaixa>();

            var query = new TableQuery(mec);
            // The three equality filters restrict the read to rows keyed by this computer, this
            // user and this establishment; rows written for the same user id on another computer
            // are not returned.
            query.Where.Add(new QueryParam(mec.Collumns[MovReceitaCaixa.FieldsName.Computador], Environment.MachineName));
            query.Where.Add(new QueryParam(mec.Collumns[MovReceitaCaixa.FieldsName.Usuario], pUserId));
            query.Where.Add(new QueryParam(mec.Collumns[MovReceitaCaixa.FieldsName.Entidade], pEstabelecimento));

            var table = mec.GetData(query);
            // Rows are appended in the order the table returns them; no sorting is applied, and an
            // empty table gives an empty list.
            foreach (DataRow dataRow in table.Rows)
            {
                movimetosReceitaCaixa.Add(GetMovReceitaCaixa(dataRow));
            }

            return movimetosReceitaCaixa;
        }

        /// <summary>
        /// Each property reads the column named by MovReceitaCaixa.FieldsName, and the typed
        /// Field&lt;T&gt; calls decide what a row may contain. For int, decimal and DateTime
        /// targets, a DBNull cell or a column of another type throws InvalidCastException and stops
        /// the whole GetAll, while string targets accept DBNull and become null. For example, a row
        /// with no due date fails at DueDate, while a row with no CPF just leaves Cpf null.
        /// </summary>
        private MovimentoReceitaCaixa GetMovReceitaCaixa(DataRow movReceitaCaixa)
        {
            return new MovimentoReceitaCaixa
            {
                EntidadeId = movReceitaCaixa.Field<int>(MovReceitaCaixa.FieldsName.Entidade),
                DocEntry = movReceitaCaixa.Field<int> (MovReceitaCaixa.FieldsName.DocEntry),
                DocRef = movReceitaCaixa.Field<string> (MovReceitaCaixa.FieldsName.DocRef),
                AcctCode = movReceitaCaixa.Field<string> (MovReceitaCaixa.FieldsName.AcctCode),
                AcctName = movReceitaCaixa.Field<string> (MovReceitaCaixa.FieldsName.AcctName),
                CreateDate = movReceitaCaixa.Field<DateTime> (MovReceitaCaixa.FieldsName.CreateDate),
                CardCode = movReceitaCaixa.Field<string> (MovReceitaCaixa.FieldsName.CardCode),
                DocDate = movReceitaCaixa.Field<DateTime> (MovReceitaCaixa.FieldsName.DocDate),
                DocTotal = movReceitaCaixa.Field<decimal> (MovReceitaCaixa.FieldsName.DocTotal),
                UndOvDiff = movReceitaCaixa.Field<decimal> (MovReceitaCaixa.FieldsName.UndOvDiff),
                UndOvDiffLine = movReceitaCaixa.Field<decimal> (MovReceitaCaixa.FieldsName.UndOvDiffLine),
                InvType = movReceitaCaixa.Field<string> (MovReceitaCaixa.FieldsName.InvType),
                TypeDoc = movReceitaCaixa.Field<string> (MovReceitaCaixa.FieldsName.TypeDoc),
                DocEntryInv = movReceitaCaixa.Field<int> (MovReceitaCaixa.FieldsName.DocEntryInv),
                DocDateInv = movReceitaCaixa.Field<DateTime> (MovReceitaCaixa.FieldsName.DocDateInv),
                Serial = movReceitaCaixa.Field<int> (MovReceitaCaixa.FieldsName.Serial),
                SlpCode = movReceitaCaixa.Field<int> (MovReceitaCaixa.FieldsName.SlpCode),
                SlpName = movReceitaCaixa.Field<string> (MovReceitaCaixa.FieldsName.SlpName),
                OwnerCode = movReceitaCaixa.Field<int> (MovReceitaCaixa.FieldsName.OwnerCode),
                OwnerName = movReceitaCaixa.Field<string> (MovReceitaCaixa.FieldsName.OwnerName),
                InstlmntID = movReceitaCaixa.Field<int> (MovReceitaCaixa.FieldsName.InstlmntID),
                DueDate = movReceitaCaixa.Field<DateTime> (MovReceitaCaixa.FieldsName.DueDate),
                InsTotal = movReceitaCaixa.Field<decimal> (MovReceitaCaixa.FieldsName.InsTotal),
                SumApplied = movReceitaCaixa.Field<decimal> (MovReceitaCaixa.FieldsName.SumApplied),
                SumAppliedLine = movReceitaCaixa.Field<decimal> (MovReceitaCaixa.FieldsName.SumAppliedLine),
                InterestLine = movReceitaCaixa.Field<decimal> (MovReceitaCaixa.FieldsName.InterestLine),
                AcctNamePct = movReceitaCaixa.Field<string>(MovReceitaCaixa.FieldsName.AcctNamepct),
                DiscLine = movReceitaCaixa.Field<decimal>(MovReceitaCaixa.FieldsName.DiscLine),
                LineNum = movReceitaCaixa.Field<int> (MovReceitaCaixa.FieldsName.LineNum),
                ItemCode = movReceitaCaixa.Field<string> (MovReceitaCaixa.FieldsName.ItemCode),
                Dscription = movReceitaCaixa.Field<string> (MovReceitaCaixa.FieldsName.Dscription),
                CfopCode = movReceitaCaixa.Field<string> (MovReceitaCaixa.FieldsName.CFOPCode),
                CstPis = movReceitaCaixa.Field<string> (MovReceitaCaixa.FieldsName.CstPis),
                CstCofins = movReceitaCaixa.Field<string> (MovReceitaCaixa.FieldsName.CstCofins),
                BasePis = movReceitaCaixa.Field<decimal> (MovReceitaCaixa.FieldsName.BasePis),
                AliqPis = movReceitaCaixa.Field<decimal> (MovReceitaCaixa.FieldsName.AliqPis),
                ValorPis = movReceitaCaixa.Field<decimal> (MovReceitaCaixa.FieldsName.ValorPis),
                BaseCofins = movReceitaCaixa.Field<decimal> (MovReceitaCaixa.FieldsName.BaseCofins),
                AliqCofins = movReceitaCaixa.Field<decimal> (MovReceitaCaixa.FieldsName.AliqCofins),
                ValorCofins = movReceitaCaixa.Field<decimal> (MovReceitaCaixa.FieldsName.ValorCofins),
                ModelId = movReceitaCaixa.Field<string> (MovReceitaCaixa.FieldsName.ModelId),
                CNPJ = movReceitaCaixa.Field<string> (MovReceitaCaixa.FieldsName.CNPJ),
                Cpf = movReceitaCaixa.Field<string> (MovReceitaCaixa.FieldsName.Cpf),
                NaturezaReceita = movReceitaCaixa.Field<string> (MovReceitaCaixa.FieldsName.NaturezaReceita),
                InformacaoComplementar = movReceitaCaixa.Field<string> (MovReceitaCaixa.FieldsName.InformacaoComplementar)
            };
        }
        #endregion


    }
}
