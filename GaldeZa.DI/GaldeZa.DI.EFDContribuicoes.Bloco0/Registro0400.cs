/*
 * Writes one 0400 line per operation nature whose EstabecimentoId equals the establishment code,
 * holding its code and accent-stripped description.
 */
using System;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.EFDContribuicoes.Bloco0
{
    public class Registro0400 : Registro
    {
        private readonly IContribStore _storeContrib;
        private readonly Alpha _codigo = new Alpha("COD_NAT", 10, false, true, null);
        private readonly Alpha _descricao = new Alpha("DESCR_NAT", 255, false, true, null);

        public Registro0400(IContribStore storeContrib) : base("0400")
        {
            _storeContrib = storeContrib;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigo);
            AddField(_descricao);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // An empty argument array or a null first argument ends in this exception, while a
            // first argument of another type makes Cast throw InvalidCastException.
            Estabelecimento estabelecimento = chaveRegistroSuperior.Cast<Estabelecimento>().FirstOrDefault() ??
                                              throw new Exception("Estabelecimento esperado e não foi passado");
            // The query is lazy and runs inside the foreach; nothing is deduplicated, so a
            // repeated nature is written once per occurrence.
            var naturezasOperacoes = _storeContrib.NaturezasOperacoes.Where(c => c.EstabecimentoId == estabelecimento.Codigo);

            foreach (Natureza natureza in naturezasOperacoes)
            {
                _codigo.Value = natureza.Codigo;
                _descricao.Value = natureza.Descricao.NoAccents();
                AppendLine(stringBuilder);
            }
        }
    }
}
