using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoI
{
    //Lançamento Contábil
    public class RegistroI300 : Registro, IRegistroFilho
    {
        private readonly IContribStore _contribStore;
        private readonly List<IRegistroFilho> _registrosFilhos;

        //INFORMAÇÕES DETALHADAS DO LANÇAMENTO
        private readonly Alpha _codComp = new Alpha("COD_COMP", 60);//Código da compensação de recolhimento lançado no movimento - Orientação para preenchimento: número de controle do recolhimento do tributo embasado na formação do saldo de créditos e de débitos em regime caixa, incluindo o valor lançado a débito de conta contábil decorrente de decisão judicial
        private readonly Numerico _valorDetalhado = new Numerico("DET_VALOR", 19, scale: 2);//19 Valor do Detalhamento referente à Conta Analítica
        private readonly Alpha _contaContabil = new Alpha("COD_CTA", 60);// Código da conta contábil debitada/creditada - Validação: o valor informado no campo deve existir no Registro I050, Campo COD_CTA. Neste campo deve ser indicada a Conta analítica na qual são registrados os valores atribuídos ao respectivo centro de custo, observada a orientação prevista na nota explicativa do campo 02 do Registro I050.
        private readonly Alpha _informacaoComplementar = new Alpha("INFO_COMPL", 255);//Descrição complementar do histórico padronizado - Descrição complementar atribuída ao histórico padronizado

        public RegistroI300(IContribStore contribStore, List<IRegistroFilho> registrosFilhos) : base("I300")
        {
            _contribStore = contribStore;
            _registrosFilhos = registrosFilhos;
            registrosFilhos.ForEach(AddRecord);
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codComp);
            AddField(_valorDetalhado);
            AddField(_contaContabil);
            AddField(_informacaoComplementar);
        }

        /// <summary>
        /// Intentionally empty: the parent I200 drives this record through the IEnumerable
        /// overload.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            // Items are read through dynamic, so any object exposing CodDetalhamentoId,
            // ValorDetalhado, ContaContabil and InformacaoComplementar works. A missing member
            // fails at run time with a RuntimeBinderException, not at compile time.
            foreach (dynamic pisCofinsI300 in registros)
            {
                _codComp.Value = pisCofinsI300.CodDetalhamentoId;
                _valorDetalhado.Value = pisCofinsI300.ValorDetalhado;
                _contaContabil.Value = pisCofinsI300.ContaContabil;
                _informacaoComplementar.Value = pisCofinsI300.InformacaoComplementar;
                // Shared field objects are overwritten on every pass, so the line is appended
                // before the next item is read.
                AppendLine(stringBuilder);

                foreach (var registroFilho in _registrosFilhos)
                {
                    // Each child receives a one-element array holding only the current item, so it
                    // works on this I300 entry alone and not on its siblings.
                    registroFilho.Append(stringBuilder, new object[] { pisCofinsI300 });
                }
            }
        }
    }
}
