/*
 * Writes one 0100 line per chart-of-accounts entry of the current period, sorted by parent account
 * code. The same field objects are refilled for every entry. Each line takes the next number from
 * the store's shared counter, so numbering continues from the records written before it.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.TabelasTemporarias;

namespace GaldeZa.DI.DES_IF.Layout.Registos
{
    public class Registro0100_Plano_Geral_Contas : RegistroDesIf, IRegistroMovimentoDesIf
    {
        private readonly IDesIfStore _desIfStore;
        #region Declaração dos campos

        private readonly Alpha numeroLinha = new Alpha("Número sequencial que identifica a linha do arquivo", 8);
        private readonly Alpha reg = new Alpha("Texto fixo contendo 0100", 4);
        private readonly Alpha Conta = new Alpha("Código Plano de Contas", 30);
        private readonly Alpha Des_Mista = new Alpha("Desdobramento de Conta Mista", 2);
        private readonly Alpha Nome = new Alpha("Nome da Conta", 100);
        private readonly Alpha Desc_Conta = new Alpha("Descrição da Identificação Contabilidada", 600);
        private readonly Alpha Conta_Supe = new Alpha("Codigo Conta Superior", 30);
        private readonly Alpha Conta_COSIF = new Alpha("Código da Conta no COSIF", 8);
        private readonly Alpha Cod_Trib_DES_IF = new Alpha("Código de Tributação DES-IF", 9);

        #endregion

        public Registro0100_Plano_Geral_Contas(IDesIfStore desIfStore)
        {
            _desIfStore = desIfStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(numeroLinha);
            AddField(reg);
            AddField(Conta);
            AddField(Des_Mista);
            AddField(Nome);
            AddField(Desc_Conta);
            AddField(Conta_Supe);
            AddField(Conta_COSIF);
            AddField(Cod_Trib_DES_IF);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // OrderBy is stable, so entries with the same parent keep their stored order. An empty
            // list writes nothing and leaves the counter unchanged.
            var lista0100 = _desIfStore.DesIfPeriodo.desIfRegistro0100.OrderBy(m => m.Conta_Supe);

            reg.Value = "0100";
            
            foreach (var registro0100 in lista0100)
            {
                _desIfStore.NumeroDaLinha++;
                numeroLinha.Value = _desIfStore.NumeroDaLinha;
                // When ConsiderarContaCosif0100 is set, the COSIF code replaces the internal
                // account code, and Conta and Conta_COSIF then carry the same value.
                Conta.Value = _desIfStore.DesIfPeriodo.ConsiderarContaCosif0100 ? registro0100.Conta_COSIF : registro0100.Conta;
                Des_Mista.Value = registro0100.Des_Mista;
                Nome.Value = registro0100.Nome;
                Desc_Conta.Value = registro0100.Desc_Conta;
                // Every field is reassigned on each pass; a field left out would carry the
                // previous entry's value into this line.
                Conta_Supe.Value = registro0100.Conta_Supe;
                Conta_COSIF.Value = registro0100.Conta_COSIF;
                Cod_Trib_DES_IF.Value = registro0100.Cod_Trib_DES_IF;

                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// The movement list is ignored, and output depends only on the store.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<DesIfPeriodo> movimentos)
        {
            Append(stringBuilder);
        }
    }
}
