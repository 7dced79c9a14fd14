/*
 * Writes one I052 line per financial-model row that links the account given through SetAccount to
 * the DRE or balance-sheet template configured in the store. Each line carries the aggregation
 * code in COD_AGL and an empty COD_CCUS. SetAccount must run before Append, and nothing is written
 * when the bookkeeping form is the auxiliary ledger.
 */
using Campos = GaldeZa.DI.Sped.Campos;
namespace GaldeZa.DI.SpedContabil.BlocoI
{
    using System.Linq;
    using Sped;
    using Tipos;

    public class RegistroI052 : Registro
    {
        private IContabilStore contabilStore;

        private string account;

        private readonly Campos.Alpha COD_CCUS = new Campos.Alpha("COD_CCUS", 255);

        private readonly Campos.Alpha COD_AGL = new Campos.Alpha("COD_AGL", 255);

        public RegistroI052(IContabilStore contabilStore) : base("I052")
        {
            this.contabilStore = contabilStore;
            AddFields();
        }

        /// <summary>
        /// Holds the account code that Append filters on; the field keeps the last value set, so a
        /// caller sets it before each Append.
        /// </summary>
        public void SetAccount(string account)
        {
            this.account = account;
        }

        private void AddFields()
        {
            AddField(COD_CCUS);
            AddField(COD_AGL);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            if ((int) contabilStore.FormaDaEscrituracaoContabil ==
                 FormaDaEscrituracaoContabilEnum.LivroRazaoAuxiliar.To<int>())
            {
                return;
            }

            int codigoDaDre = contabilStore.ParametroSpedContabil.IDDre;
            int codigoDobalanco = contabilStore.ParametroSpedContabil.IDBalanco;

            // Deferred query that runs only when the foreach below iterates it; for TemplateId 12
            // and CatId 7 the composed code is "127".
            var query = contabilStore
                .ContasModeloFinanceiro
                .Where(modeloFinanceiroConta =>
                    (modeloFinanceiroConta.TemplateId == codigoDaDre || modeloFinanceiroConta.TemplateId == codigoDobalanco)
                    && modeloFinanceiroConta.AcctCode.Equals(account))
                .Select(modeloFinanceiroConta =>
                    new {
                        COD_AGL = $"{modeloFinanceiroConta.TemplateId}{modeloFinanceiroConta.CatId}",
                        COD_AGL2 = modeloFinanceiroConta.CatCode });

            // COD_CCUS is set once before the loop because no row changes it.
            COD_CCUS.Value = string.Empty;

            foreach (var registro in query)
            {
                // When ConsiderarCodigoContaDR is false the composed template-and-category code is
                // used, and when it is true CatCode is used.
                COD_AGL.Value = !contabilStore.ConsiderarCodigoContaDR ? registro.COD_AGL : registro.COD_AGL2;
                AppendLine(stringBuilder);
            }
        }
    }

}
