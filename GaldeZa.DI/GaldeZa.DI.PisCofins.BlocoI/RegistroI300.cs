/*
 * Writes an I300 line for each entry given by a parent and, right after it, runs every child
 * record on that single entry. Entries are dynamic, so their property names are resolved only at
 * run time.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.ProcessosReferenciado;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.XmlNFe.Utils;

namespace GaldeZa.DI.PisCofins.BlocoI
{
    public class RegistroI300 : Registro, IRegistroFilho
    {
        private readonly IContribStore _contribStore;
        private readonly List<IRegistroFilho> _registrosFilhos;

        public RegistroI300(IContribStore contribStore, List<IRegistroFilho> registrosFilhos) : base("I300")
        {
            _contribStore = contribStore;
            _registrosFilhos = registrosFilhos;

            // Children are both registered with the base and kept in _registrosFilhos for the
            // per-entry calls below.
            registrosFilhos.ForEach(c => { AddRecord(c); });

            AddFields();
        }

        private readonly Alpha _codComp = new Alpha("COD_COMP", 60);
        private readonly Numerico _valorDetalhado = new Numerico("DET_VALOR", 19, scale: 2);
        private readonly Alpha _contaContabil = new Alpha("COD_CTA", 60);
        private readonly Alpha _informacaoComplementar = new Alpha("INFO_COMPL", 255);


        private void AddFields()
        {
            AddField(_codComp);
            AddField(_valorDetalhado);
            AddField(_contaContabil);
            AddField(_informacaoComplementar);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<dynamic> registros)
        {
            foreach (var registro in registros)
            {
                // Each property read is bound at run time; an entry lacking CodDetalhamentoId or
                // any of the other three properties throws RuntimeBinderException here.
                _codComp.Value = registro.CodDetalhamentoId;
                _valorDetalhado.Value = registro.ValorDetalhado;
                _contaContabil.Value = registro.ContaContabil;
                _informacaoComplementar.Value = registro.InformacaoComplementar;

                AppendLine(stringBuilder);

                foreach (var registroFilho in _registrosFilhos)
                {
                    // Wrapping the entry in a one-element list means children see only the entry
                    // whose line was just written, not the whole batch.
                    registroFilho.Append(stringBuilder, new List<dynamic> { registro });
                }
            }
        }
    }
}
