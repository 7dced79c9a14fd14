/*
 * Writes GIA-SP record 14 lines, one per state. The two-argument Append supplies the movements,
 * which are cut to interstate ones, grouped by each state's GIA code and sorted by it. For each
 * group, the shared field objects are filled with its totals and a line is appended. Every child
 * record is then handed that state's movements. Nothing is written under the SimplesSt regime.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;

namespace GaldeZa.DI.GIA.GiaSP
{
    public class CR14_DetalhesInterestaduais : RegistroGiaSp, IRegistroMovimentoGia
    {
        /// <summary>
        /// Static, so one repository serves every instance; it maps each movement's state
        /// abbreviation to its GIA state code.
        /// </summary>
        private static readonly EstadoGiaRepositorio _estadoGiaRepositorio = new EstadoGiaRepositorio();
        private readonly IParametroGiaSP _parametroGiaSp;
        private readonly List<IRegistroMovimentoGia> _registroMovimentos;
        private readonly NumericoGiaSp _unidadeFederacao = new NumericoGiaSp("UF", 2, true, true, 0);
        private readonly NumericoGiaSp _valorContabilContribuinte = new NumericoGiaSp("Valor_Contábil_1", 15, true, true, 2);
        private readonly NumericoGiaSp _valorBaseCalculoContribuinte = new NumericoGiaSp("BaseCálculo_1", 15, true, true, 2);
        private readonly NumericoGiaSp _valorContabilNaoContribuinte = new NumericoGiaSp("Valor_Contábil_2", 15, true, true, 2);
        private readonly NumericoGiaSp _valorBaseCalculoNaoContribuinte = new NumericoGiaSp("BaseCálculo_2", 15, true, true, 2);
        private readonly NumericoGiaSp _valorImposto = new NumericoGiaSp("Imposto", 15, true, true, 2);
        private readonly NumericoGiaSp _outrosValores = new NumericoGiaSp("Outras", 15, true, true, 2);
        private readonly NumericoGiaSp _valorIcmsCobradoSubstituicaoTributaria = new NumericoGiaSp("ICMSCobradoST", 15, true, true, 2);
        private readonly NumericoGiaSp _valorPetroleoEnergia = new NumericoGiaSp("PetróleoEnergia", 15, true, true, 2);
        private readonly NumericoGiaSp _valorOutrosProdutos = new NumericoGiaSp("Outros Produtos", 15, true, true, 2);
        private readonly NumericoGiaSp _operacaoBeneficiada = new NumericoGiaSp("Benef", 1, true, true, 0);
        private readonly NumericoQuantidadeFilhoGiaSp _q18 = new NumericoQuantidadeFilhoGiaSp("Q18","18");
        /// <summary>
        /// Only the two-argument Append sets this, so calling the override Append first leaves it
        /// null.
        /// </summary>
        private List<Movimento> _movimentos;

        public CR14_DetalhesInterestaduais(IParametroGiaSP parametroGiaSp, List<IRegistroMovimentoGia> registroMovimentos) : base("14")
        {
            _parametroGiaSp = parametroGiaSp;
            _registroMovimentos = registroMovimentos;
            AddFields();

            // The children are registered as sub-records here and also kept in
            // _registroMovimentos, so AppendLine can pass them each state's movements.
            AddRecords(registroMovimentos.ToList<IRegistroGia>());
        }

        public bool IsCfopReferenteSt { get; private set; }

        private void AddFields()
        {
            AddField(_unidadeFederacao);
            AddField(_valorContabilContribuinte);
            AddField(_valorBaseCalculoContribuinte);
            AddField(_valorContabilNaoContribuinte);
            AddField(_valorBaseCalculoNaoContribuinte);
            AddField(_valorImposto);
            AddField(_outrosValores);
            AddField(_valorIcmsCobradoSubstituicaoTributaria);
            AddField(_valorPetroleoEnergia);
            AddField(_valorOutrosProdutos);
            AddField(_operacaoBeneficiada);
            AddField(_q18);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            if (_parametroGiaSp.RegimeTributarioId == RegimeTributarioGiaSpEnum.SimplesSt)
                return;

            // Grouping and sorting use the GIA code rather than the abbreviation, so lines come
            // out in numeric state-code order.
            var movimentos = _movimentos.SomenteInterestaduais().GroupBy(c => new { codigoEstadoGia = _estadoGiaRepositorio.GetBySigla(c.EstadoGIASP).Codigo }).OrderBy(c => c.Key.codigoEstadoGia).ToList();

            foreach(var movimentoAgrupado in movimentos)
            {
                var cfopReferente = movimentoAgrupado.Max(c => c.Cfop);

                _unidadeFederacao.Value = movimentoAgrupado.Key.codigoEstadoGia;

                var movimentoSaidasAgrupado = movimentoAgrupado.SomenteSaidas().ToList();
                var movimentoEntradaAgrupado = movimentoAgrupado.SomenteEntradas().ToList();

                var movimentoSaidasContribuinteAgrupado = movimentoSaidasAgrupado.SomenteContribuintes().ToList();
                var movimentoSaidasNaoContribuinteAgrupado = movimentoSaidasAgrupado.SomenteNaoContribuintes().ToList();
                // Entries count wholly toward the contributor columns and only exits are split:
                // entries of 100, contributor exits of 250 and non-contributor exits of 40 give
                // Valor_Contábil_1 = 350 and Valor_Contábil_2 = 40.
                _valorContabilContribuinte.Value = movimentoEntradaAgrupado.Sum(c => c.ValorContabil) + movimentoSaidasContribuinteAgrupado.Sum(c => c.ValorContabil);

                
                _valorBaseCalculoContribuinte.Value = movimentoSaidasContribuinteAgrupado.Sum(c => c.BaseIcms) + movimentoEntradaAgrupado.Sum(c => c.BaseIcms);

                _valorContabilNaoContribuinte.Value = movimentoSaidasNaoContribuinteAgrupado.Sum(c => c.ValorContabil);
                _valorBaseCalculoNaoContribuinte.Value = movimentoSaidasNaoContribuinteAgrupado.Sum(c => c.BaseIcms);

                // Imposto and Outras sum every movement in the group, entries and exits alike.
                _valorImposto.Value = movimentoAgrupado.Sum(c => c.ValorIcms);
                _outrosValores.Value = movimentoAgrupado.Sum(c => c.ValorIcmsOutras);
                _valorIcmsCobradoSubstituicaoTributaria.Value = movimentoAgrupado.SomenteSaidas().SomenteInterestaduais().Sum(c => c.ValorIcmsSt);

                // The highlighted ST ICMS on interstate entries is split by whether the item is
                // electric energy.
                _valorPetroleoEnergia.Value = movimentoAgrupado.SomenteEntradasInterestaduais().SomenteEnergiaEletrica().Sum(c => c.ValorICMSSTDestacado);
                _valorOutrosProdutos.Value = movimentoAgrupado.SomenteEntradasInterestaduais().SomenteSemEnergiaEletrica().Sum(c => c.ValorICMSSTDestacado);
                var valorIcmsIsentas = movimentoAgrupado.SomenteSaidasInterestaduais().SomenteZonaFrancaDeManaus().Sum(c => c.ValorIcsmIsentas);

                // The first matching branch wins. A movement with a CPF, or a sale to a
                // non-contributor, forces 0 even when exempt ICMS exists. Otherwise, exempt ICMS
                // on exits to the Manaus free zone gives 1: a group with no CPF, no such sale and
                // 30 exempt gets 1.
                if (!movimentoAgrupado.All(c => c.Participante.Cpf.IsEmpty()))
                {
                    _operacaoBeneficiada.Value = "0";
                }
                else if (movimentoAgrupado.Any(c => c.IsVendaNaoContribuinte()))
                {
                    _operacaoBeneficiada.Value = "0";
                }
                else if (valorIcmsIsentas > 0)
                {
                    _operacaoBeneficiada.Value = 1;
                }
                else
                {
                    _operacaoBeneficiada.Value = 0;
                }

                var movimentoAgr = movimentoAgrupado.ToList();
                
                // Every field must be set before this call, because the same field objects are
                // overwritten for the next group.
                AppendLine(stringBuilder, movimentoAgr);
            }
        }

        /// <summary>
        /// Appends this record's line and passes a child builder to every child record, each
        /// getting the same per-state list.
        /// </summary>
        private void AppendLine(IStringBuilder stringBuilder, List<Movimento> movimentoAgrupado)
        {
            AppendLine(stringBuilder, stringBuilderChield =>
            {
                _registroMovimentos.ForEach(c => c.Append(stringBuilderChield, movimentoAgrupado));
            });
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
            Append(stringBuilder);
        }
    }
}
