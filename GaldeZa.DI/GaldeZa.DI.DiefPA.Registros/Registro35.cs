/*
 * Writes subtype 35 lines that total the non-cancelled movements of the recognised document models
 * by service code, one line per code in ascending order. Append merges the four static model lists
 * into one filter, groups the kept movements by GetCodServico, and fills the shared fields before
 * each AppendLine. Nothing is written when the store's AnexoIMensalDeclaracaoSemServico flag is
 * set. The municipality comes from the establishment, not from the movements.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DiefPA.Settings;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;


namespace GaldeZa.DI.DiefPA.Registros
{
    public class Registro35 : RegistroDiefPa, IRegistroMovimentoGia
    {
        private readonly IDiefPaStore _diefPaStore;
        private readonly List<IRegistroMovimentoGia> _registroMovimentos;

        /// <summary>
        /// Uses the same "88" base code as Registro23 and registers the fields before AddRecords.
        /// </summary>
        public Registro35(IDiefPaStore diefPaStore, List<IRegistroMovimentoGia> registroMovimentos) : base("88")
        {
            _diefPaStore = diefPaStore;
            _registroMovimentos = registroMovimentos;

            
            AddFields();
            AddRecords(_registroMovimentos.ToList<IRegistroGia>());
        }



        readonly AlphaGiaSp _subtipoRegistro = new AlphaGiaSp("Subtipo de Registro", 2);
        readonly AlphaGiaSp _codServico = new AlphaGiaSp(nameof(_codServico), 3);
        readonly AlphaGiaSp _codProduto = new AlphaGiaSp(nameof(_codProduto), 5);
        readonly AlphaGiaSp _codMunicipio = new AlphaGiaSp(nameof(_codMunicipio), 5);
        readonly NumericoGiaSp _quantidade = new NumericoGiaSp(nameof(_quantidade), 15, true, true, 0);
        readonly NumericoGiaSp _valorContabilSaida = new NumericoGiaSp(nameof(_valorContabilSaida), 15, true, true, 2);
        readonly NumericoGiaSp _valorContabilEntrada = new NumericoGiaSp(nameof(_valorContabilEntrada), 15, true, true, 2);

        const int produtoSemEspecificacao = 0;
        const string codServicoComunicacao = "002";
        const string codServicoFornecimentoAgua = "003";
        const string codServicoFornecimentoEnergia = "004";
        const string codServicoOutros = "005";

        /// <summary>
        /// These lists decide both which movements Append keeps and which service code
        /// GetCodServico returns; a movement whose model is in none of them is filtered out.
        /// </summary>
        private static readonly List<string> ModelosRegistroComunicacao = new List<string>() {"21", "22"};
        private static readonly List<string> ModelosRegistroFornecimentoAgua = new List<string>() {"29"};
        private static readonly List<string> ModelosRegistroFornecimentoEnergia = new List<string>() { "06", "66" };
        private static readonly List<string> ModelosRegistroOutros = new List<string>() { "03", "3A", "3B" };


        private void AddFields()
        {
            AddField(_subtipoRegistro);
            AddField(_codServico);
            AddField(_codProduto);
            AddField(_codMunicipio);
            AddField(_quantidade);
            AddField(_valorContabilSaida);
            AddField(_valorContabilEntrada);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            if (_diefPaStore.AnexoIMensalDeclaracaoSemServico)
                return;

            // The combined filter holds eight models, so no other model ever reaches
            // GetCodServico.
            var modelosReconhecidos = new List<string>();
            modelosReconhecidos.AddRange(ModelosRegistroComunicacao.ToList());
            modelosReconhecidos.AddRange(ModelosRegistroFornecimentoAgua.ToList());
            modelosReconhecidos.AddRange(ModelosRegistroFornecimentoEnergia.ToList());
            modelosReconhecidos.AddRange(ModelosRegistroOutros.ToList());

            // Grouping by the code alone yields at most four lines, and OrderBy on the three-digit
            // strings puts "002" before "005".
            foreach (var item in movimentos.SomenteModelos(modelosReconhecidos.ToArray()).SomenteNaoCancelados().GroupBy(c => new {codServico = GetCodServico(c.Model)}).OrderBy(c => c.Key.codServico))
            {

                _subtipoRegistro.Value = "35";
                _codServico.Value = item.Key.codServico;
                _codProduto.Value = produtoSemEspecificacao;
                _codMunicipio.Value = DiefPaHelper.GetMuncipioCode(_diefPaStore.Estabelecimento.CodigoMunicipio.ToString());
                // Quantity sums Qtd over entries and exits alike, while the two value fields split
                // by IndicadorOperacao; the entry value also drops movements removed by the two
                // SomenteDiferenteDe filters.
                _quantidade.Value = item.Sum(c => c.Qtd);
                _valorContabilSaida.Value =
                    item.Where(c => c.IndicadorOperacao == IndicadorOperacaoEnum.Saida).Sum(c => c.ValorContabil);
                _valorContabilEntrada.Value =
                    item.Where(c => c.IndicadorOperacao == IndicadorOperacaoEnum.Entrada).SomenteDiferenteDeComprasAtivosPermanentes().SomenteDiferenteDeComprasMaterialConsumo().Sum(c => c.ValorContabil);

                AppendLine(stringBuilder);
            }
            
        }

        /// <summary>
        /// Checks the lists in order and falls back to codServicoOutros, so "66" gives "004";
        /// because Append passes only recognised models, the fallback is reached only for "03",
        /// "3A" and "3B".
        /// </summary>
        private string GetCodServico(string model)
        {

            if (ModelosRegistroComunicacao.Contains(model))
                return codServicoComunicacao;

            if (ModelosRegistroFornecimentoAgua.Contains(model))
                return codServicoFornecimentoAgua;

            if (ModelosRegistroFornecimentoEnergia.Contains(model))
                return codServicoFornecimentoEnergia;

            return codServicoOutros;
        }

    }
}
