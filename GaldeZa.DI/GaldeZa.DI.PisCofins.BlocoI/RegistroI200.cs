/*
 * Writes one I200 line per detail entry it is given, then passes each entry's I300List to every
 * injected child writer. The override with a params key array writes nothing, so output comes only
 * through the IEnumerable<object> overload.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoI
{
    public class RegistroI200 : Registro, IRegistroFilho
    {
        private readonly IContribStore _contribStore;
        private readonly List<IRegistroFilho> _registrosFilhos;
        private readonly NumericoCodigoIdentificacao _numeroCampo = new NumericoCodigoIdentificacao("NUM_CAMPO", 2, true);
        private readonly Alpha _codDetalhamento = new Alpha("COD_DET", 5);
        private readonly Numerico _valorDetalhado = new Numerico("DET_VALOR", 19);
        private readonly Alpha _contaContabil = new Alpha("COD_CTA", 60);
        private readonly Alpha _informacaoComplementar = new Alpha("INFO_COMPL", 255);

        /// <summary>
        /// Children are registered with the base record through AddRecord, in list order.
        /// </summary>
        public RegistroI200(IContribStore contribStore, List<IRegistroFilho> registrosFilhos) : base("I200")
        {
            _contribStore = contribStore;
            _registrosFilhos = registrosFilhos;
            registrosFilhos.ForEach(c => AddRecord(c));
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
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            // Items are dynamic, so NumeroCampoI100, CodDetalhamentoId and the other members are
            // resolved at run time; an item lacking one throws a RuntimeBinderException. An empty
            // sequence writes nothing.
            foreach (dynamic item in registros)
            {
                _numeroCampo.Value = item.NumeroCampoI100;
                _codDetalhamento.Value = item.CodDetalhamentoId;
                _valorDetalhado.Value = item.ValorDetalhado;
                _contaContabil.Value = item.ContaContabil;
                _informacaoComplementar.Value = item.InformacaoComplementar;
                AppendLine(stringBuilder);
                foreach (var registroFilho in _registrosFilhos)
                {
                    // Because item is dynamic, the child's Append overload is chosen at run time
                    // from the actual type of I300List.
                    registroFilho.Append(stringBuilder, item.I300List);
                }
            }
        }

    }
}
