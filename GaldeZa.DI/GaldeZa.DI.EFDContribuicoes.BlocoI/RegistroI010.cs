/*
 * Writes one I010 line per establishment that has at least one I100 record, then lets each
 * establishment child record write its own lines for that establishment. Field values are
 * reassigned before every line, so the same field objects are reused across establishments.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.EFDContribuicoes.BlocoI
{
    public class RegistroI010 : Registro
    {
        private readonly IContribStore _storeContrib;
        private readonly List<IRegistroEstabelecimento> _registroEstabelecimentos;
        private readonly NumericoCodigoIdentificacao _cnpj = new("CNPJ", 14, true);
        private readonly NumericoCodigoIdentificacao _indicadorOperacao = new("IND_ATIV", 2, true);
        private readonly Alpha _informacaoComplementar = new("INFO_COMPL", 255);

        public RegistroI010(IContribStore contribStore,
            List<IRegistroEstabelecimento> registroEstabelecimentos) : base("I010")
        {
            _storeContrib = contribStore;
            _registroEstabelecimentos = registroEstabelecimentos;

            // Children are also registered with the base record, while the private list keeps the
            // establishment-typed references that Append iterates.
            registroEstabelecimentos.ForEach(c => Registros.Add(c));

            AddFields();
        }

        private void AddFields()
        {
            AddField(_cnpj);
            AddField(_indicadorOperacao);
            AddField(_informacaoComplementar);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var bases = _storeContrib.I100Records;
            _storeContrib.Estabelecimentos.ForEach(estabelecimento =>
            {
                // Only establishments with a matching I100 record are written; IND_ATIV comes from
                // the first match.
                var estab = bases.FirstOrDefault(c => c.EntidadeId == estabelecimento.Codigo);
                if (estab == null) return;

                _cnpj.Value = estabelecimento.Cnpj;
                _indicadorOperacao.Value = estab.IndicadorOperId;
                AppendLine(stringBuilder);

                // Children receive the establishment so they can filter their own data by it.
                _registroEstabelecimentos.ForEach(c => c.Append(stringBuilder, estabelecimento));
            });
        }
    }
}
