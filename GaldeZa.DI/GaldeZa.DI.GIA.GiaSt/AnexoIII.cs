/*
 * Writes the A3 lines of the GIA-ST file. Movements whose CFOP is in CfopsTransferencias and whose
 * ValorIcms is positive are grouped by Estado. For each group, the three registered fields are
 * filled and one line is appended. The state registration comes from the store's Entidade and its
 * SubstitutoTributarios, which GiaStStore.LoadMovimento must have loaded beforehand. The field
 * instances are reused on every iteration, so each line overwrites the values written for the
 * previous one.
 */
namespace GaldeZa.DI.GIA.GiaSt
{
    using System.Collections.Generic;
    using System.Linq;
    using GaldeZa.DI.Entidades;
    using GaldeZa.DI.GIA.Campos;
    using GaldeZa.DI.GIA.GiaSP;
    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Extentions;
    using TaxOne.Tipos;

    /// <summary>
    /// A3 - TRANSFERÊNCIAS INTERESTADUAIS DE MERCADORIAS
    /// VERSÃO 6.0
    /// </summary>
    public class AnexoIII : RegistroGiaSt, IRegistroMovimentoGia
    {
        /// <summary>
        /// Shared with the other records of the block; Entidade must already be loaded when Append
        /// runs.
        /// </summary>
        private readonly IGiaStStore _giaStStore;

        /// <summary>
        /// Campo 02 - INSCRIÇÃO ESTADUAL DO SUBSTITUÍDO
        /// </summary>
        private readonly AlphaGiaSp _iscricaoEstadual = new AlphaGiaSp("IscricaoEstadual", 14, false, false, null);

        /// <summary>
        /// Campo 17 - BASE DE CÁLCULO
        /// </summary>
        private readonly NumericoGiaSp _baseIcms = new NumericoGiaSp("baseIcms", 15, true, true, 2);

        /// <summary>
        /// Campo 18 - VALOR DO ICMS
        /// </summary>
        private readonly NumericoGiaSp _valorIcmsDestacado = new NumericoGiaSp("", 15, true, true, 2);

        /// <summary>
        /// AddFields registers the fields once, in the order Campo 02, Campo 17, Campo 18.
        /// </summary>
        public AnexoIII(IGiaStStore giaStStore) : base("A3")
        {
            _giaStStore = giaStStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_iscricaoEstadual);
            AddField(_baseIcms);
            AddField(_valorIcmsDestacado);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            //Buscando os movimentos de informados no parâmetro esteja de acordo com os CFOPs listados abaixo;
            var resultadoCfop = movimentos.SomenteComCfops(CfopsTransferencias)
                .Where(c => c.ValorIcms > 0);

            // The grouping key is only the movement's Estado, so all qualifying movements of one
            // state collapse into a single line, whatever their CFOP or document.
            foreach (var movimento in resultadoCfop.GroupBy(c => new {c.Estado}))
            {
                // SingleOrDefault allows at most one substitute registration per entity and UF and
                // throws if there are more; when there is none, an empty
                // EntidadeSubstitutoTributario is used instead.
                var substitutoTributario = _giaStStore.Entidade.SubstitutoTributarios
                    .SingleOrDefault(v => v.Entidade == _giaStStore.Entidade.ID
                                          && v.UF == movimento.Key.Estado) ?? new EntidadeSubstitutoTributario();

                // For the entity's own state, the entity's IE is written; for any other state, the
                // IE registered for that UF as substitute is used.
                _iscricaoEstadual.Value = _giaStStore.Entidade.UF == movimento.Key.Estado
                    ? _giaStStore.Entidade.IE.NoSimbols()
                    : substitutoTributario.IE.NoSimbols();

                // Example: two movements in one state with BaseIcms 100.00 and 50.00 and ValorIcms
                // 18.00 and 9.00 give one line with base 150.00 and value 27.00.
                _baseIcms.Value = movimento.Sum(c => c.BaseIcms);
                _valorIcmsDestacado.Value = movimento.Sum(c => c.ValorIcms);

                // Emits the line from the field values just set; no data object is passed.
                AppendLine(stringBuilder, null);
            }
        }

        /// <summary>
        /// ICMS Transferência
        /// </summary>
        public static string[] CfopsTransferencias =
        {
            "1151", "1152", "1153", "1154", "1208", "1209", "1408", "1409", "1552", "1557", "1409", "1601", "1602",
            "1605",
            "1658", "1659", "2151", "2152", "2153", "2154", "2408", "2409", "2552", "2557", "5151", "6151", "5152",
            "6152", "5153", "6153", "5155", "6155", "5156", "6156", "5208", "6208", "5408", "6408", "5409", "6409",
            "5552", "6552", "5557", "5601", "5602", "5605", "5659", "6659"
        };
    }
}
