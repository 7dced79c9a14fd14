/*
 * Produces the DIPAM-B lines (record 30) of a GIA-SP file, one for each pair of DIPAM code and GIA
 * municipality code. The parent record calls the two-argument Append with the period's movements,
 * which stores them and runs the one-argument Append. That overload skips everything under the
 * SimplesSt regime. Otherwise it builds four filtered groups of movements, merges them, sums each
 * pair, and writes one line per pair by reassigning the three shared fields before each
 * AppendLine.
 */
namespace GaldeZa.DI.GIA.GiaSP
{
    using System.Collections.Generic;
    using System.Linq;
    using GaldeZa.DI.GIA.Campos;
    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Extentions;
    using GaldeZa.DI.TabelasTemporarias;

    public class CR30_DipamB : RegistroGiaSp, IRegistroMovimentoGia
    {
        public static string[] ModelosTransporte = new string[]{"57", "67" };

        public static string[] ModelosComunicacao = new string[] { "21", "22" };

        public static string[] CfopEnergia = new string[]{"5153", "6153", "5251", "5299", "6251", "6299", "7251", "7299" };

        public static string[] CfopArmazenagem = new string[]{"1905", "2905" };

        private readonly IParametroGiaSP _parametroGiaSp;
        private readonly NumericoGiaSp _codigoDipamB = new NumericoGiaSp("CódDIP", 2, true, true);
        private readonly NumericoGiaSp _codigoMunicipio = new NumericoGiaSp("Município", 5, true, true);
        private readonly NumericoGiaSp _valor = new NumericoGiaSp("Valor", 15, true, true, 2);
        /// <summary>
        /// Assigned only by the two-argument Append, while the one-argument overload reads it, so a
        /// list must be stored before the one-argument overload runs.
        /// </summary>
        private List<Movimento> _movimentos;

        public CR30_DipamB(IParametroGiaSP parametroGiaSp) : base("30")
        {
            _parametroGiaSp = parametroGiaSp;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigoDipamB);
            AddField(_codigoMunicipio);
            AddField(_valor);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            if (_parametroGiaSp.RegimeTributarioId == RegimeTributarioGiaSpEnum.SimplesSt)
                return;
            
            AdicionarTodosRegistros(stringBuilder);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            this._movimentos = movimentos;
            Append(stringBuilder);
        }

        private void AdicionarTodosRegistros(IStringBuilder stringBuilder)
        {
            // Code 11 covers movements from rural producers in SP with a positive accounting
            // value, narrowed by the extension filters to internal entries without storage CFOPs
            // 1905/2905. Each is matched to a municipality through CodigoIbgeGIASP. Join is an
            // inner join, so a movement with no matching municipality is left out, and one
            // matching two municipality entries is counted twice.
            var grupo1 = this._movimentos.SomenteSemCfops(CfopArmazenagem).SomenteEntradasInternas().SemDecolucoesSaida()
                .Join(this._parametroGiaSp.Municipios, mov => mov.CodigoIbgeGIASP, mun => mun.CodigoIBGE,
                    (movimento, municipio) => new
                    {
                        movimento = movimento,
                        municipio = municipio
                    }).Where(a => a.movimento.ProdutorRural == "Y" && a.movimento.EstadoGIASP == "SP" && a.movimento.ValorContabil > decimal.Zero)
                .OrderBy(a => a.municipio.CodigoGIA).Select(a => new { codigoGia = "11", codigoGiaMunicio = a.municipio.CodigoGIA, Valor = a.movimento.ValorContabil });

            // Code 23 covers transport outputs of models 57 or 67. These are matched by origin
            // municipality and origin state instead of CodigoIbgeGIASP, and their value is the
            // ICMS base plus the exempt and other amounts.
            var grupo1_1 = this._movimentos.SomenteSaidas().SomenteModelos(ModelosTransporte)
                .Join(this._parametroGiaSp.Municipios, mov => mov.MunIBGEOrigem, mun => mun.CodigoIBGE,
                    (movimento, municipio) => new
                    {
                        movimento = movimento,
                        municipio = municipio
                    })
                .Where(a => a.movimento.UFOrigemIbge == "SP")
                .Select(a => new
                {
                    codigoGia = "23",
                    codigoGiaMunicio = a.municipio.CodigoGIA,
                    Valor = a.movimento.BaseIcms + a.movimento.ValorIcsmIsentas + a.movimento.ValorIcmsOutras
                });

            var grupo1_2 = this._movimentos.SomenteSaidas().SomenteModelos(ModelosComunicacao)
                .Join(this._parametroGiaSp.Municipios, mov => mov.CodigoIbgeGIASP, mun => mun.CodigoIBGE,
                    (movimento, municipio) => new
                    {
                        movimento = movimento,
                        municipio = municipio
                    })
                .Where(a => a.movimento.EstadoGIASP == "SP")
                .Select(a => new
                {
                    codigoGia = "24",
                    codigoGiaMunicio = a.municipio.CodigoGIA,
                    Valor = a.movimento.BaseIcms + a.movimento.ValorIcsmIsentas + a.movimento.ValorIcmsOutras
                });

            var grupo1_3 = this._movimentos.SomenteSaidas().SomenteEnergiaEletrica()
                .Join(this._parametroGiaSp.Municipios, mov => mov.CodigoIbgeGIASP, mun => mun.CodigoIBGE,
                    (movimento, municipio) => new
                    {
                        movimento = movimento,
                        municipio = municipio
                    }).Where(a => a.movimento.EstadoGIASP == "SP")
                .Select(a => new
                {
                    codigoGia = "25",
                    codigoGiaMunicio = a.municipio.CodigoGIA,
                    Valor = a.movimento.BaseIcms + a.movimento.ValorIcsmIsentas + a.movimento.ValorIcmsOutras
                });

            // The concatenation order 11, 23, 25, 24 matters: GroupBy keeps first-appearance order
            // and OrderBy is stable, so within one municipality the codes come out in that order.
            // For example, two code-25 movements for municipality 100 worth 300.00 and 50.00
            // become one line with code 25, municipality 100 and value 350.00.
            var orderGroupList = grupo1.Concat(grupo1_1).Concat(grupo1_3).Concat(grupo1_2).GroupBy(c => new { codigoGia = c.codigoGia, codigoGiaMunicio = c.codigoGiaMunicio}).OrderBy(c => c.Key.codigoGiaMunicio);

            // The queries are deferred, so the stored movements are not read until this loop
            // enumerates the grouped query.
            foreach (var item in orderGroupList)
            {
                _codigoDipamB.Value = item.Key.codigoGia;
                _codigoMunicipio.Value = item.Key.codigoGiaMunicio;
                _valor.Value = item.Sum(c => c.Valor);

                AppendLine(stringBuilder);
            }
        }
    }
}
