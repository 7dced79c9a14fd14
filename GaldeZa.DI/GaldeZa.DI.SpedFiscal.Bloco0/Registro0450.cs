/*
 * Writes one complementary-information line for each store entry whose EstabelecimentoId matches
 * the current establishment. The establishment is set through the two-argument Append, which then
 * runs the general Append. That Append filters by it, so calling the general Append alone, before
 * an establishment is set, fails on null.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.Bloco0
{
    public class Registro0450 : Registro, IRegistroEstabelecimento
    {
        private readonly IFiscalStore _fiscalStore;
        private Estabelecimento _estabelecimento;

        private readonly Alpha _codigo = new Alpha("COD_INF", 6);
        private readonly Alpha _texto = new Alpha("TXT", 255);

        public Registro0450(IFiscalStore fiscalStore) : base("0450")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField<Alpha>(_codigo);
            AddField<Alpha>(_texto);
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;
            Append(stringBuilder);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Only entries of the current establishment are written, in list order. With none, no
            // lines are written.
            foreach (var informacaoComplementar in _fiscalStore.InformacoesComplementares.Where(c => c.EstabelecimentoId == _estabelecimento.Codigo))
            {
                _codigo.Value = informacaoComplementar.Codigo;
                // The text is trimmed on both ends before writing. A null Texto would throw here.
                _texto.Value = informacaoComplementar.Texto.TrimStart().TrimEnd();
                AppendLine(stringBuilder);
            }
        }
    }
}
