/*
 * Writes one P010 line per establishment that has filtered contribution movements. For each one it
 * sets the CNPJ field, writes the line, and then lets each establishment child record write its
 * own lines for that establishment. Establishments are found by grouping the movements by entity
 * code and matching each code to the store's establishment list.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.PisCofins.BlocoP
{
    public class RegistroP010 : Registro
    {
        private readonly IContribStore _storeContrib;
        private readonly List<IRegistroEstabelecimento> _registroEstabelecimentos;
        private readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ", 14, true);

        public RegistroP010(IContribStore storeContrib, List<IRegistroEstabelecimento> registroEstabelecimentos) : base("P010")
        {
            _storeContrib = storeContrib;
            _registroEstabelecimentos = registroEstabelecimentos;
            // Children are kept both in Registros and in the private list; Append walks the
            // private list so it can pass the current establishment.
            registroEstabelecimentos.ForEach(c => Registros.Add(c));
            AddFields();
        }

        private void AddFields()
        {
            AddField(_cnpj);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var estabelecimentos = ObterEstabelecimentosComMovimentosDoBlocoC();
            foreach (var estabelecimento in estabelecimentos)
            {
                _cnpj.Value = estabelecimento.Cnpj;
                AppendLine(stringBuilder);

                foreach (var registroEstabelecimento in _registroEstabelecimentos)
                {
                    registroEstabelecimento.Append(stringBuilder, estabelecimento);
                }
            }
        }

        private IEnumerable<Estabelecimento> ObterEstabelecimentosComMovimentosDoBlocoC()
        {
            // A null establishment list is treated as empty, so no P010 line is written. Groups
            // keep the order in which entities first appear. SingleOrDefault throws if two
            // establishments share a code, and entity codes with no match are dropped.
            var estabelecimentos = _storeContrib.Estabelecimentos ?? new List<Estabelecimento>();
            return _storeContrib.SomenteMovimentosContribuicaoPrevidenciaria().GroupBy(c => c.Entidade)
                .Select(m => estabelecimentos.SingleOrDefault(c => c.Codigo == m.Key))
                .Where(e => e != null);
        }
    }
}
