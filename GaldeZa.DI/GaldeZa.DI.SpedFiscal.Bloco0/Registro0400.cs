/*
 * Writes one line per operation nature in the store, holding its code and description. The
 * two-argument Append stores the establishment and then runs the general Append. The nature list
 * is not filtered by establishment.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.SpedFiscal.Bloco0
{
    public class Registro0400 : Registro, IRegistroEstabelecimento
    {
        private readonly IFiscalStore _storeFiscal;
        private Estabelecimento _estabelecimento;

        private readonly Alpha _codigo = new Alpha("COD_NAT", 10);
        private readonly Alpha _descricao = new Alpha("DESCR_NAT", 255);

        public Registro0400(IFiscalStore storeFiscal) : base("0400")
        {
            _storeFiscal = storeFiscal;
            AddFields();
        }

        private void AddFields()
        {
            AddField<Alpha>(_codigo);
            AddField<Alpha>(_descricao);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Every entry of NaturezasOperacoes is written, in list order. The field objects are
            // overwritten each time.
            foreach (var natureza in _storeFiscal.NaturezasOperacoes)
            {
                _codigo.Value = natureza.Codigo;
                _descricao.Value = natureza.Descricao;
                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// Entry point for the establishment: stores it, then runs the general Append with no key.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;
            Append(stringBuilder);
        }
    }
}
