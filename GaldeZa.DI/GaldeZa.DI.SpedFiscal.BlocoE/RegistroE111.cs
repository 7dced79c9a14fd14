/*
 * Writes E111 adjustment lines. It joins the store's adjustment movements to taxes and keeps only
 * ICMS adjustments of the establishment's UF whose SEFAZ code fits the 8-character field. It then
 * writes one line per distinct code and complement pair. After each line, the child E112 and E113
 * records are called once per movement in the group, each receiving the movement ID as its key.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using TipoEnum = GaldeZa.DI.Impostos.TipoImpostoEnum;

namespace GaldeZa.DI.SpedFiscal.BlocoE
{
    public class RegistroE111 : Registro
    {
        private readonly NumericoCodigoIdentificacao _codAjusteApuracao = new NumericoCodigoIdentificacao("COD_AJ_APUR", 8, true);
        private readonly Alpha _descricao = new Alpha("DESCR_COMPL_AJ");
        private readonly Numerico _valorAjuste = new Numerico("VL_AJ_APUR", 18, true, scale: 2);
        private readonly IFiscalStore _fiscalStore;

        public RegistroE111(IFiscalStore fiscalStore) : base("E111")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codAjusteApuracao);
            AddField(_descricao);
            AddField(_valorAjuste);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The join matches ajm.Imposto to i.ID, so a movement with no matching tax is dropped.
            // Length <= 8 keeps codes that fit COD_AJ_APUR's width of 8.
            var ajusteList = _fiscalStore.AjusteDaApuracaoMov
                .Join(
                _fiscalStore.Impostos, ajm => ajm.Imposto, i => i.ID, (ajm, i) => new { ajm, i })
                .Where(a =>
                a.i.Tipo == (int)TipoEnum.Icms
                && a.ajm.CodigoAjusteSefaz.Length <= 8
                && a.ajm.UF == _fiscalStore.Estabelecimento.UF)
                .Select(a => new { a.ajm.ID, Sefaz = a.ajm.CodigoAjusteSefaz, a.ajm.Complemento, a.ajm.Valor }
                );

            // Example: movements (X, "a", 10), (X, "a", 5) and (X, "b", 7) give two lines: X/"a"
            // with 15 and X/"b" with 7.
            foreach (var ajusteBySefaz in ajusteList.GroupBy(c => new { c.Sefaz, c.Complemento }))
            {
                _codAjusteApuracao.Value = ajusteBySefaz.Key.Sefaz;
                // All items in a group share the complement key, so Max just returns that
                // complement, trimmed at both ends.
                _descricao.Value = ajusteBySefaz.Max(c => c.Complemento).TrimStart().TrimEnd();
                _valorAjuste.Value = ajusteBySefaz.Sum(c => c.Valor);
                AppendLine(stringBuilder);

                var e112 = Registros.FirstOrDefault(c => c.NumeroRegistro == "E112");
                var e113 = Registros.FirstOrDefault(c => c.NumeroRegistro == "E113");
                // All E112 lines for the group's movements are written before any of its E113
                // lines.
                foreach (var idMovAjuste in ajusteList.Where(c => c.Sefaz == ajusteBySefaz.Key.Sefaz && c.Complemento == ajusteBySefaz.Key.Complemento))
                {
                    e112?.Append(stringBuilder, idMovAjuste.ID);
                }
                foreach (var idMovAjuste in ajusteList.Where(c => c.Sefaz == ajusteBySefaz.Key.Sefaz && c.Complemento == ajusteBySefaz.Key.Complemento))
                {
                    e113?.Append(stringBuilder, idMovAjuste.ID);
                }
            }
        }

        /// <summary>
        /// This overload ignores the movement list and writes the same lines as the main Append.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            Append(stringBuilder);
        }
    }
}
