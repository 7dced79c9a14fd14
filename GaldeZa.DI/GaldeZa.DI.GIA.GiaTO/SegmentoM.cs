/*
 * Writes the GIA-TO segment M lines, one per municipality, only when the store's GerarSegmentoM
 * flag is set. Movements are read from the store, reduced to internal ones of the listed document
 * models, and grouped by IBGE municipality code. Each group gets the summed book value of its
 * internal exits and of its internal entries. Header fields and the fixed domicile "A" are set
 * once and repeated on every line.
 */
using System.Linq;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using TaxOne.Tipos;

namespace GaldeZa.DI.GIA.GiaTO
{
    /// <summary>
    /// Segmento M - Registros com operações por municipio
    /// O Código do município de origem deverá ser informado na operação de entradas e
    /// o código do município de destino a nas operações de saídas.
    /// </summary>
    public class SegmentoM : RegistroGiaTo, IRegistroMovimentoGia
    {
        private readonly IGiaToStore _giaToStore;

        private readonly AlphaGiaSp _inscricaoEstadual = new AlphaGiaSp("IscricaoEstadual", 9);
        private readonly AlphaGiaSp _vazio = new AlphaGiaSp("vazio", 2);
        private readonly NumericoPeriodoGiaSp _peridoReferencia = new NumericoPeriodoGiaSp("MesEAno", true, "MMyyyy");
        private readonly NumericoGiaSp _retificacao = new NumericoGiaSp("Retificaco", 2, true, true, 0);

        private readonly NumericoGiaSp _municipioOrigem = new NumericoGiaSp("MuniOrigem", 14, true, true, 0);
        private readonly AlphaGiaSp _domicilioFiscal = new AlphaGiaSp("Domicilo", 1);
        private readonly NumericoGiaSp _valorContabilSaidas = new NumericoGiaSp("Saidas", 14, true, true, 2);
        private readonly NumericoGiaSp _valorContabilEntradas = new NumericoGiaSp("Entradas", 14, true, true, 2);

        public SegmentoM(IGiaToStore giaToStore) : base("M")
        {
            _giaToStore = giaToStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_inscricaoEstadual);
            AddField(_vazio);
            AddField(_peridoReferencia);
            AddField(_retificacao);

            AddField(_municipioOrigem);
            AddField(_domicilioFiscal);
            AddField(_valorContabilSaidas);
            AddField(_valorContabilEntradas);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            throw new System.NotSupportedException();
        }

        public void Append(IStringBuilder stringBuilder, System.Collections.Generic.List<Movimento> movimentos)
        {

            // When the flag is off, nothing is appended for this segment.
            if (!_giaToStore.GerarSegmentoM)
                return;

            var entidade = _giaToStore.Entidade;

            _inscricaoEstadual.Value = entidade.IE.NoSimbols();
            _vazio.Value = "";
            _peridoReferencia.Value = _giaToStore.DataReferencia;
            _retificacao.Value = 0m;

            _domicilioFiscal.Value = "A";

            // Movements come from the store through ObterModelosSegmentoM. The anonymous key wraps
            // only the municipality code, despite its Estado name.
            var municipios = from c in ObterModelosSegmentoM()
                             group c by new { Estado = c.CodigoIbgeMunicipio };

            foreach (var municipio in municipios)
            {
                if (municipio.IsEmpty())
                    return;

                var mov = municipio.First();

                _municipioOrigem.Value = mov.CodigoIbgeMunicipio;
                // Both sums run over the same municipality group. A municipality with exits of
                // 1000 and 500 and one entry of 300 writes 1500 and 300, and a side with no
                // movements sums to 0.
                _valorContabilSaidas.Value = municipio.SomenteSaidasInternas().Sum(c => c.ValorContabil);
                _valorContabilEntradas.Value = municipio.SomenteEntradasInternas().Sum(c => c.ValorContabil);

                AppendLine(stringBuilder);
            }
        }


        /// <summary>
        /// Applies the internal filter first, then keeps only movements whose model is in
        /// ModelosSegmentoM.
        /// </summary>
        private System.Collections.Generic.IEnumerable<Movimento> ObterModelosSegmentoM()
        {
            return _giaToStore.Movimentos.SomenteInternas().SomenteModelos(ModelosSegmentoM);
        }

        /// <summary>
        /// Document model codes kept for this segment, compared as two-character strings.
        /// </summary>
        private static readonly string[] ModelosSegmentoM = new[]
        {
            "01",
            "04",
            "55",
            "21",
            "22"
        };
    }

}
