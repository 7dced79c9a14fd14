using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoI
{
    //Lançamento Contábil
    public class RegistroI200 : Registro, IRegistroFilho
    {
        private readonly IContribStore _contribStore;
        private readonly List<IRegistroFilho> _registrosFilhos;

        //INFORMAÇÕES DETALHADAS DO LANÇAMENTO

        private readonly NumericoCodigoIdentificacao _numeroCampo = new NumericoCodigoIdentificacao("NUM_CAMPO", 2, true);//2 Código que Identifica o campo do Registro Principal (I100) ao qual se refere o detalhamento
        private readonly Alpha _codDetalhamento = new Alpha("COD_DET", 5);//5 Código do Detalhamento referente oConta Analítica
        private readonly Numerico _valorDetalhado = new Numerico("DET_VALOR", 19, scale: 2);//19 Valor do Detalhamento referente à Conta Analítica
        private readonly Alpha _contaContabil = new Alpha("COD_CTA", 60);// Código da conta contábil debitada/creditada - Validação: o valor informado no campo deve existir no Registro I050, Campo COD_CTA. Neste campo deve ser indicada a Conta analítica na qual são registrados os valores atribuídos ao respectivo centro de custo, observada a orientação prevista na nota explicativa do campo 02 do Registro I050.
        private readonly Alpha _informacaoComplementar = new Alpha("INFO_COMPL", 255);//Descrição complementar do histórico padronizado - Descrição complementar atribuída ao histórico padronizado

        public RegistroI200(IContribStore contribStore, List<IRegistroFilho> registrosFilhos) : base("I200")
        {
            _contribStore = contribStore;
            _registrosFilhos = registrosFilhos;
            registrosFilhos.ForEach(AddRecord);
            AddFields();
        }

        private void AddFields()
        {
            AddField(_numeroCampo);
            AddField(_codDetalhamento);
            AddField(_valorDetalhado);
            AddField(_contaContabil);
            AddField(_informacaoComplementar);
        }

        /// <summary>
        /// Intentionally empty: I200 lines are written only through the IEnumerable overload, which
        /// the parent I100 calls with its I200List.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, System.Collections.Generic.IEnumerable<object> registros)
        {
            // A null or empty input writes no I200 line and does not reach the children either.
            if (registros == null || !registros.Any()) return;

            // Entries sharing NumeroCampoI100, CodDetalhamentoId, ContaContabil and
            // InformacaoComplementar collapse into one line. Their ValorDetalhado values are
            // summed and their I300 lists concatenated. For example, two entries with the same key
            // and values 10.00 and 5.50 give one line with 15.50. Cast throws InvalidCastException
            // if an element is not a PisCofinsI200.
            var pisCofinsI200List = registros.Cast<PisCofinsI200>()
                        .GroupBy(r => new
                        {
                            r.NumeroCampoI100,
                            r.CodDetalhamentoId,
                            r.ContaContabil,
                            r.InformacaoComplementar
                        })
                        .Select(g => new PisCofinsI200
                        {
                            NumeroCampoI100 = g.Key.NumeroCampoI100,
                            CodDetalhamentoId = g.Key.CodDetalhamentoId,
                            ValorDetalhado = g.Sum(r => r.ValorDetalhado),
                            ContaContabil = g.Key.ContaContabil,
                            InformacaoComplementar = g.Key.InformacaoComplementar,
                            I300List = g.SelectMany(r => r.I300List).ToList(),
                        });

            // The query is lazy and runs here. Groups come out in the order their keys first
            // appear in the input.
            foreach (var pisCofinsI200 in pisCofinsI200List)
            {
                _numeroCampo.Value = pisCofinsI200.NumeroCampoI100;
                _codDetalhamento.Value = pisCofinsI200.CodDetalhamentoId;
                _valorDetalhado.Value = pisCofinsI200.ValorDetalhado;
                _contaContabil.Value = pisCofinsI200.ContaContabil;
                _informacaoComplementar.Value = pisCofinsI200.InformacaoComplementar;
                AppendLine(stringBuilder);

                foreach (var registroFilho in _registrosFilhos)
                {
                    // Each child gets the merged I300 list of the whole group, not the list of a
                    // single original entry.
                    registroFilho.Append(stringBuilder, pisCofinsI200.I300List);
                }
            }
        }
    }
}
