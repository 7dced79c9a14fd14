/*
 * Writes one line for each account in the store's chart of accounts, followed at once by that
 * account's I051 and I052 lines. The two child records are created once in the constructor and
 * reused. Before each child appends, Append tells it the current account, so the children share
 * state with the loop and must run after their parent's line. Accounts are grouped so each one
 * yields a single line, built from its first sorted row.
 */
using System;
using System.Data;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Dominio.SpedContabil;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedContabil.BlocoI
{
    public class RegistroI050 : Registro
    {
        private RegistroI052 _registroI052;
        private RegistroI051 _registroI051;

        private readonly IContabilStore _contabilStore;
        private readonly NumericoData DT_ALT = new NumericoData("DT_ALT", true);
        private readonly Alpha COD_NAT = new Alpha("COD_NAT", 2);
        private readonly Alpha IND_CTA = new Alpha("IND_CTA", 1);
        private readonly Alpha COD_CTA = new Alpha("COD_CTA");
        private readonly Alpha COD_CTA_SUP = new Alpha("COD_CTA_SUP");
        private readonly Alpha CTA = new Alpha("CTA");
        private readonly Numerico NIVEL = new Numerico("NIVEL", 1);

        public RegistroI050(IContabilStore contabilStore) : base("I050")
        {
            _contabilStore = contabilStore;
            AddRecords();
            AddFields();
        }

        private void AddRecords()
        {
            _registroI051 = new RegistroI051(_contabilStore);
            this.AddRecord(_registroI051);
            _registroI052 = new RegistroI052(_contabilStore);
            this.AddRecord(_registroI052);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Rows are sorted by GroupMask, then GrpLine, before grouping. GroupBy keeps the order
            // in which accounts first appear, and First() returns each account's earliest sorted
            // row. For example, rows for account A with GrpLine 2 and then 1 sort to 1 first, so
            // the GrpLine 1 row supplies every value. Anonymous types compare by value, so
            // Distinct compares all seven properties.
            var items = _contabilStore.ObterPlanoDeContas().OrderBy(x => x.GroupMask).ThenBy(x => x.GrpLine).GroupBy(x => x.Account).Select(x => new
            {
                DT_ALT = x.First().DataCadastro,
                COD_NAT = x.First().NatAccount,
                IND_CTA = x.First().TipoConta(),
                COD_CTA = x.First().Account,
                COD_CTA_SUP = x.First().FatherNum,
                CTA = x.First().AccountName,
                NIVEL = x.First().Levels

            }).Distinct();

            foreach (var item in items)
            {
                // The same field objects are overwritten on every pass, so each AppendLine writes
                // only the current account's values.
                DT_ALT.Value = GetDataInclusao(item.DT_ALT);
                COD_NAT.Value = item.COD_NAT;
                IND_CTA.Value = item.IND_CTA;
                COD_CTA.Value = item.COD_CTA;
                COD_CTA_SUP.Value = item.COD_CTA_SUP;
                // Accents are stripped from the account name before writing.
                CTA.Value = item.CTA.RemoverAcentos();
                NIVEL.Value = item.NIVEL;
                AppendLine(stringBuilder);
                // The children are written right after their parent line, so each account's I051
                // and I052 lines follow it directly.
                AddRegistros(item.COD_CTA, stringBuilder);
            }
        }

        /// <summary>
        /// Caps the date at the store's DataFinal. A date after DataFinal becomes DataFinal;
        /// earlier or equal dates pass through unchanged.
        /// </summary>
        private DateTime GetDataInclusao(DateTime dataCadastro)
        {
            return dataCadastro > _contabilStore.DataFinal ? _contabilStore.DataFinal : dataCadastro;
        }

        /// <summary>
        /// Each child is given the account before it appends. I051 uses it to look up the linked
        /// reference account and writes nothing when there is none.
        /// </summary>
        private void AddRegistros(string account, IStringBuilder stringBuilder)
        {
            _registroI051.SetAccount(account);
            _registroI051.Append(stringBuilder);
            _registroI052.SetAccount(account);
            _registroI052.Append(stringBuilder);
        }

        /// <summary>
        /// This is the registration order, with NIVEL before COD_CTA. It does not depend on the
        /// order in which Append assigns the values.
        /// </summary>
        private void AddFields()
        {
            this.AddField(DT_ALT);
            this.AddField(COD_NAT);
            this.AddField(IND_CTA);
            this.AddField(NIVEL);
            this.AddField(COD_CTA);
            this.AddField(COD_CTA_SUP);
            this.AddField(CTA);
        }
    }
}
