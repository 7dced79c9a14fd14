/*
 * Writes one F010 line, carrying the establishment's CNPJ, for each establishment in the store
 * that passes an activity test, then has every establishment-level child record write its own
 * lines for that same establishment. The children are stored both in the inherited Registros
 * collection and in a private list, and Append calls them from that list in the order given to the
 * constructor.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using System.Linq;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoF
{
    public class RegistroF010 : Registro
    {
        private readonly IContribStore _storeContrib;

        private readonly List<IRegistroEstabelecimento> _registroEstabelecimentos;

        private readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ", 14, true);

        public RegistroF010(IContribStore storeContrib,
            List<IRegistroEstabelecimento> registroEstabelecimentos) : base("F010")
        {
            _storeContrib = storeContrib;

            // Children are added to Registros here, while Append uses the separate
            // _registroEstabelecimentos list to call them.
            registroEstabelecimentos.ForEach(c => { Registros.Add(c); });

            _registroEstabelecimentos = registroEstabelecimentos;

            AddiFields();
        }
        private void AddiFields()
        {
            AddField(_cnpj);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var estabelecimento in _storeContrib.Estabelecimentos)
            {
                // The CNPJ is set before the test, so a skipped establishment leaves its value in
                // the field until the next iteration overwrites it.
                _cnpj.Value = _storeContrib.ObterCnpjDaEntidade(estabelecimento.Cnpj);

                // The test stops at the first record type with movement for this establishment
                // code. The last clause ignores the establishment, so when contribution-only
                // movements exist and the bookkeeping is consolidated, every establishment gets an
                // F010 line.
                if (_storeContrib.ExisteMovimentoF100(estabelecimento.Codigo) ||
                    _storeContrib.ExisteMovimentoF120(estabelecimento.Codigo) ||
                    _storeContrib.ExisteMovimentoF130(estabelecimento.Codigo) ||
                    _storeContrib.ExisteMovimentoF150(estabelecimento.Codigo) ||
                    _storeContrib.ExisteMovimentoF200(estabelecimento.Codigo) ||
                    _storeContrib.ExisteMovimentoF500(estabelecimento.Codigo) ||
                    _storeContrib.ExisteMovimentoF550(estabelecimento.Codigo) ||
                    _storeContrib.ExisteMovimentoF600(estabelecimento.Codigo) ||
                    _storeContrib.ExisteMovimentoF700(estabelecimento.Codigo) ||
                    _storeContrib.ExisteMovimentoF800(estabelecimento.Codigo) ||
                    (_storeContrib.Movimentos.SomenteContribuicaoSocial().Any() && _storeContrib.IsEscrituracaoConsolidada()))
                {
                    AppendLine(stringBuilder);

                    foreach (var registroEstabelecimento in _registroEstabelecimentos)
                    {
                        registroEstabelecimento.Append(stringBuilder, estabelecimento);
                    }
                }
            }
        }
    }
}
