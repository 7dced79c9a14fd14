/*
 * Writes one K300 line per consolidated account balance in the store, each followed by the lines
 * its child records write for that balance. Every balance row fills seven fields before AppendLine
 * serialises them: the account code, then three value and indicator pairs for the aggregated,
 * eliminated and consolidated amounts. The same balance object is then passed as parent key to
 * each child, which is how K310 finds its rows.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedContabil.BlocoK
{
    public class RegistroK300 : Registro, IRegistroFilho
    {
        #region Atributos
        private IContabilStore _contabilStore;
        /// <summary>
        /// This list is kept both here and in the base Registros collection; Append walks it in
        /// order after each K300 line.
        /// </summary>
        private readonly List<IRegistroFilho> _registroFilhos;
        private readonly Alpha COD_CTA = new Alpha("COD_CTA", 255);
        private readonly Numerico VAL_AG = new Numerico("VAL_AG", 19, true, false, 2);
        private readonly Alpha IND_VAL_AG = new Alpha("IND_VAL_AG ", 1);
        private readonly Numerico VAL_EL = new Numerico("VAL_EL", 19, true, false, 2);
        private readonly Alpha IND_VAL_EL = new Alpha("IND_VAL_EL ", 1);
        private readonly Numerico VAL_CS = new Numerico("VAL_CS", 19, true, false, 2);
        private readonly Alpha IND_VAL_CS = new Alpha("IND_VAL_CS", 1);
        #endregion

        #region Construtor
        public RegistroK300(IContabilStore contabilStore, List<IRegistroFilho> registroFilhos) : base("K300")
        {
            _contabilStore = contabilStore;
            _registroFilhos = registroFilhos;
            _registroFilhos.ForEach(c => { Registros.Add(c); });
            AddFields();
        }
        #endregion

        #region Métodos privados

        private void AddFields()
        {
            AddField(COD_CTA);
            AddField(VAL_AG);
            AddField(IND_VAL_AG);
            AddField(VAL_EL);
            AddField(IND_VAL_EL);
            AddField(VAL_CS);
            AddField(IND_VAL_CS);
        }
        #endregion

        #region Métodos Públicos
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // An empty SaldoContasConsolidadasK300 collection writes no K300 lines and never calls
            // the children.
            foreach (var saldoContaK300 in _contabilStore.SaldoContasConsolidadasK300)
            {
                COD_CTA.Value = saldoContaK300.CodigoPlanoDeConta;
                VAL_AG.Value = saldoContaK300.ValorAglutinado;
                IND_VAL_AG.Value = saldoContaK300.SituacaoAglutinado;
                VAL_EL.Value = saldoContaK300.ValorEliminado;
                IND_VAL_EL.Value = saldoContaK300.SituacaoEliminado;
                VAL_CS.Value = saldoContaK300.ValorConsolidado;
                IND_VAL_CS.Value = saldoContaK300.SituacaoConsolidado;
                AppendLine(stringBuilder);
                // Children run after the parent's line is written, so for two balances the output
                // is K300, its children, then the second K300 and its children.
                foreach (var registroFilho in _registroFilhos)
                {
                    registroFilho.Append(stringBuilder, saldoContaK300);
                }
            }
        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
        }
        #endregion
    }
}
