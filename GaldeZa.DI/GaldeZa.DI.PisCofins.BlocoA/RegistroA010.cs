/*
 * Writes one A010 line per establishment that has movements of the BlocoA models, each line
 * carrying the CNPJ. Right after each line, every establishment child record writes its own lines
 * for that establishment.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoA
{
    public class RegistroA010 : Registro
    {
        private readonly IContribStore _storeContrib;
        private readonly List<IRegistroEstabelecimento> _registroEstabelecimentos;

        private readonly Campos.NumericoCodigoIdentificacao _cnpj = 
                           new Campos.NumericoCodigoIdentificacao("CNPJ", 14, true);


        public RegistroA010(IContribStore storeContrib, List<IRegistroEstabelecimento> registroEstabelecimentos) : base("A010")
        {
            _storeContrib = storeContrib;
            // The children go both into the base Registros collection and into a private list, and
            // Append walks the private list.
            registroEstabelecimentos.ForEach(c => Registros.Add(c));
            _registroEstabelecimentos = registroEstabelecimentos;
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_cnpj);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var estabelecimento in ObterEstabelecimentosComMovimentosDoBlocoC())
            {
                // _cnpj is one field object reused for every line, so it is reassigned before each
                // AppendLine.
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
            // GroupBy yields one group per distinct Entidade in first-seen order, so entities 1,
            // 2, 1 give establishments 1 then 2. First throws InvalidOperationException if a code
            // has no establishment.
            return _storeContrib.Movimentos.SomenteModelos(BlocoA.modelos).GroupBy(c => c.Entidade)
                .Select(m => _storeContrib.Estabelecimentos.First(c => c.Codigo == m.Key));
        }
    }
}
