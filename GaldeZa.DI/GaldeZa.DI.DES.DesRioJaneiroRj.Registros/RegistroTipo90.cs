/*
 * Builds the type "90" totals record of the Rio de Janeiro DES file. Append counts the detail
 * records already held by every block of the file, sums movement values from the repository into
 * five numeric fields, and writes them as one line. The other blocks' records must therefore be
 * filled before this record is appended.
 */
namespace GaldeZa.DI.DES.DesRioJaneiroRj.Registros
{
    using GaldeZa.DI.DES.Campos;
    using GaldeZa.DI.DES.DesRioJaneiroRj.Settings;
    using GaldeZa.DI.GIA.GiaSP;
    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Extentions;
    using System.Linq;

    public class RegistroTipo90 : RegistroDesRioJaneiroRj

    {
        private readonly IDesRioJaneiroRjRepository _desRioJaneiroRjStore;

        private readonly IArquivo _arquivo;

        private readonly NumericoDes _totalRegistros = new NumericoDes("totalRegistros", 8, true, true, 0);

        private readonly NumericoDes _valorTotalServicos = new NumericoDes("ValorTotalServicos", 15, true, true, 0);

        private readonly NumericoDes _valorTotalDeducoes = new NumericoDes("ValorTotalDeducoes", 15, true, true, 0);

        private readonly NumericoDes _valorTotalDescontosCondicionados = new NumericoDes("ValorTotalDescontosCondicionados", 15, true, true, 0);

        private readonly NumericoDes _valorTotalDescontosIncondicionados = new NumericoDes("ValorTotalDescontosIncondicionados", 15, true, true, 0);

        public RegistroTipo90(
            IDesRioJaneiroRjRepository desRioJaneiroRjStore,
            IArquivo arquivo) : base("90")
        {
            _desRioJaneiroRjStore = desRioJaneiroRjStore;
            _arquivo = arquivo;
            AddFields();
            SetCamposFixos();
        }

        private void SetCamposFixos()
        {
            
        }

        private void AddFields()
        {
            AddField(_totalRegistros);
            AddField(_valorTotalServicos);
            AddField(_valorTotalDeducoes);
            AddField(_valorTotalDescontosCondicionados);
            AddField(_valorTotalDescontosIncondicionados);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            long total = 0;
            foreach (var bloco in _arquivo.Blocos)
            {
                // Each block must implement IBlocoGia; any other block becomes null here, and
                // ObterQuantidadeRegistros then throws when it reads Registros.
                total += ObterQuantidadeRegistros(bloco as IBlocoGia);
            }

            var valorTotalServicosEntrada = _desRioJaneiroRjStore.Movimentos.SomenteEntradas().Sum(c => c.ValorContabil);
            var valorTotalServicosSaida = _desRioJaneiroRjStore.Movimentos.SomenteSaidas().Sum(c => c.ValorContabil);
            // Deductions come only from exits, as merchandise value minus ISS base per movement;
            // for example, 1000 and 800 give 200.
            var valorTotalDeducoes = _desRioJaneiroRjStore.Movimentos.SomenteSaidas().Sum(c => c.ValorMercadoria - c.ValorBaseIss);
            // A discount counts only when DescontoCondicionado is exactly "Y": exits with 50
            // marked "Y" and 30 marked "N" sum to 50.
            var valorDescontosCondicionados = _desRioJaneiroRjStore.Movimentos.SomenteSaidas().Sum(c => c.DescontoCondicionado=="Y" ? c.ValorDesconto : 0);

            _totalRegistros.Value = total;
            _valorTotalServicos.Value = valorTotalServicosSaida + valorTotalServicosEntrada;
            _valorTotalDeducoes.Value = valorTotalDeducoes;
            _valorTotalDescontosCondicionados.Value = valorDescontosCondicionados;
            _valorTotalDescontosIncondicionados.Value = 0M;
            // The line is written only after all five values are set, so it carries the totals
            // from this call.
            AppendLine(stringBuilder);
        }

        /// <summary>
        /// Looks one level below each top-level record and adds the Count of the children that are
        /// detail types. Top-level records are not counted themselves, and a null child list is
        /// skipped. For example, children RegistroTipo20 with Count 3 and RegistroTipo90 with Count
        /// 1 give 3.
        /// </summary>
        private long ObterQuantidadeRegistros(IBlocoGia bloco)
        {
            long qdt = 0;
            foreach (var registro in bloco.Registros)
            {
                if (registro.Registros != null)
                {
                    foreach (var reg in registro.Registros)
                    {
                        if (EhRegistroDetalhe(reg))
                        {
                            qdt += reg.Count;
                        }
                    }
                }

            }

            return qdt;
        }

        /// <summary>
        /// Matches on the runtime class's simple name, so the namespace is ignored and a subclass
        /// with another name does not match.
        /// </summary>
        bool EhRegistroDetalhe(IRegistroGia registro)
        {
            var nome = registro.GetType().Name;
            if (nome == "RegistroTipo20"
                || nome == "RegistroTipo21"
                || nome == "RegistroTipo30"
                || nome == "RegistroTipo40"
                || nome == "RegistroTipo50")
            {
                return true;
            }

            return false;
        }
    }
}
