/*
 * Writes the closing Z segment. Append adds up GetSum over every registro of every block in the
 * IArquivo, then emits one line with the establishment's state registration, the reference period
 * and that total. The total depends on what the blocks hold at the moment Append is called.
 */
using GaldeZa.DI.DIF.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DIF.DIF_TO
{
    /// <summary>
    /// Movimentação de energia elétrica, água canalizada, gás natural e serviços de comunicação
    /// </summary>
    public class SegmentoZ : RegistroDifTo
    {
        /// <summary>
        /// Gives the establishment and the reference period for the line.
        /// </summary>
        private readonly IDifToStore _difToStore;
        /// <summary>
        /// Holds the blocks whose registros are counted.
        /// </summary>
        private readonly IArquivo _arquivo;
        private readonly AlphaDifTo _inscricaoEstadual = new AlphaDifTo("IscricaoEstadual", 9);
        private readonly NumericoPeriodoDifTo _peridoReferencia = new NumericoPeriodoDifTo("MesEAno", false, "yyyy");
        private readonly NumericoDifTo _totalRegistros = new NumericoDifTo("Total", 3, true, true, 0);


        public SegmentoZ(IDifToStore difToStore, IArquivo arquivo) : base("Z")
        {
            _difToStore = difToStore;
            _arquivo = arquivo;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_inscricaoEstadual);
            AddField(_peridoReferencia);
            AddField(_totalRegistros);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            long total = 0;
            // For example, blocks whose registros return 3 and 5, and 1, give a total of 9.
            foreach (var bloco in _arquivo.Blocos)
                total += GetCountSum(bloco as IBlocoGia);

            var dif = _difToStore.Entidade;

            _inscricaoEstadual.Value = _difToStore.Estabelecimento.IE.NoSimbols();
            _peridoReferencia.Value = _difToStore.DataReferencia;
            _totalRegistros.Value = total;

            AppendLine(stringBuilder);
        }

        /// <summary>
        /// Retorna a soma de todos os registros
        /// </summary>
        /// <param name="bloco"> Bloco que contem os registros </param>
        /// <returns></returns>
        private long GetCountSum(IBlocoGia bloco)
        {
            // A block with no registros contributes 0.
            long total = 0;
            foreach (var registro in bloco.Registros)
                total += registro.GetSum();

            return total;
        }
    }
}
