/*
 * Builds the 0210 lines of the GIA-RJ file by grouping interstate entry movements from the store
 * by state and writing one fixed-width line per state with the summed amounts. The field objects
 * are shared state: the constructor registers them once, and Append overwrites their values before
 * each AppendLine.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaRJ.Settings;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.GIA.GiaRJ.Registros
{
    public class RegistroEntradasInterestaduais : RegistroGiaRj, IRegistroMovimentoGiaRj
    {
        private readonly IGiaRjStore _giaRjStore;

        private readonly NumericoGiaSp _identificador = new NumericoGiaSp("identificador", 15, true, true);
        private readonly NumericoGiaSp _estado = new NumericoGiaSp("estado", 3, true, true);
        private readonly NumericoGiaSp _valorContabil = new NumericoGiaSp("valorContabil", 15, true, true, 2);
        private readonly NumericoGiaSp _baseIcms = new NumericoGiaSp("BaseIcms", 15, true, true, 2);
        private readonly NumericoGiaSp _valorOutras = new NumericoGiaSp("valorOutras", 15, true, true, 2);

        private readonly NumericoGiaSp _valorPetroleo = new NumericoGiaSp("Valor de Petróleo e Energia", 15, true, true,
            2);

        private readonly NumericoGiaSp _valorOtrosProdutos = new NumericoGiaSp("Valor de Outros Produtos", 15, true,
            true, 2);

        private readonly AlphaGiaSp _filler = new AlphaGiaSp("Filler", 748);

        /// <summary>
        /// The identifier is set to 2 once here and stays the same for every line this instance
        /// writes.
        /// </summary>
        public RegistroEntradasInterestaduais(IGiaRjStore giaRjStore) : base("0210")
        {
            _giaRjStore = giaRjStore;
            AddFields();
            _identificador.Value = 2;
        }

        /// <summary>
        /// Fields are registered in the order they appear in the line, so reordering these calls
        /// changes the layout.
        /// </summary>
        private void AddFields()
        {
            AddField(_identificador);
            AddField(_estado);
            AddField(_valorContabil);
            AddField(_baseIcms);
            AddField(_valorOutras);
            AddField(_valorPetroleo);
            AddField(_valorOtrosProdutos);
            AddField(_filler);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Rows come from the store's movements filtered to interstate entries, so a state with
            // no such entries gets no line.
            var entradasInterestaduais = _giaRjStore.Movimentos.SomenteEntradasInterestaduais();
            var grupoUf = entradasInterestaduais.GroupBy(c => c.Estado);
            foreach (var entInt in grupoUf)
            {
                _estado.Value = EstadoGiaRj.GetCodigoEstado(entInt.Key);
                // Amounts are summed per state: two entries from one state with 100.00 and 50.00
                // produce a single line with 150.00.
                _valorContabil.Value = entInt.Sum(c => c.ValorContabil);
                _baseIcms.Value = entInt.Sum(c => c.BaseIcms);
                _valorOutras.Value = entInt.Sum(c => c.ValorIcmsOutras);
                // These two fields are reset to zero on every line because the field objects are
                // shared across iterations.
                _valorPetroleo.Value = 0;
                _valorOtrosProdutos.Value = 0;
                AppendLine(stringBuilder);
            }
        }
    }
}
