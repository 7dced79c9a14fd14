/*
 * Groups the store's movement lines into documents and writes, for each document, a master line
 * followed by the lines its child registers build from the same group. A document is the set of
 * movements that share operation indicator, object type, DocEntry, series and number. Documents
 * are ordered by their earliest posting date, then by number. The analytic child collapses a
 * document into totals per CFOP and ICMS rate; the product child writes one line per movement.
 * GetCountSum folds the children's counts into the master's, so RegistroFilhos must be assigned
 * before Append or GetCountSum runs.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using TaxOne.Tipos;

namespace GaldeZa.DI.Cat1799.Layout
{
    /// <summary>
    /// Registro 03 do arquivo da Portaria CAT 17/99, tipo M (Consts.MapRegistro03Mestre): um por documento do movimento (o saldo inicial entra
    /// como o documento de série SK), seguido dos seus registros 03 analíticos (A) e de produto (P). Escrito dos seus chamadores e do store.
    /// </summary>
    public class Registro03Mestre : Registro, IRegistroMovimentoPai
    {
        private readonly ICat1799Store _storeCat1799;
        /// <summary>
        /// Append never sets this field, so what it writes depends only on how it is constructed
        /// here, and it is the same on every master line.
        /// </summary>
        private readonly AlphaGiaSp _tipo = new AlphaGiaSp("Tipo", 1, true, true, Consts.MapRegistro03Mestre);
        private readonly NumericoGiaSp _indicadorOperacao = new NumericoGiaSp("IndicadorOperacao", 1);
        private readonly NumericoDataGiaSp _data = new NumericoDataGiaSp("Data");
        private readonly NumericoGiaSp _cnpj = new NumericoGiaSp("Cnpj", 14);
        private readonly AlphaGiaSp _uf = new AlphaGiaSp("UF", 2);
        private readonly AlphaGiaSp _modelo = new AlphaGiaSp("Modelo", 2);
        private readonly AlphaGiaSp _serie = new AlphaGiaSp("Serie", 3);
        private readonly NumericoGiaSp _numero = new NumericoGiaSp("Numero", 9);
        private readonly NumericoGiaSp _valorTotal = new NumericoGiaSp("ValorTotal", 13, true, true, 2);

        public Registro03Mestre(ICat1799Store storeCat1799) : base("03")
        {
            _storeCat1799 = storeCat1799;

            AddField(_tipo);
            AddField(_indicadorOperacao);
            AddField(_data);
            AddField(_cnpj);
            AddField(_uf);
            AddField(_modelo);
            AddField(_serie);
            AddField(_numero);
            AddField(_valorTotal);
        }

        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Two movements with the same DocEntry and ObjType but a different IndicadorOperacao
            // become two documents, each with its own master line. A document whose earliest
            // DocLanc is sooner comes first, and documents with equal earliest dates go by Serial.
            // A null Movimentos throws here.
            var documentos = _storeCat1799.Movimentos
                .GroupBy(m => new { m.IndicadorOperacao, m.ObjType, m.DocEntry, m.SeriesStr, m.Serial })
                .OrderBy(d => d.Min(m => m.DocLanc)).ThenBy(d => d.Key.Serial);

            foreach (var documento in documentos)
            {
                // Date, CNPJ, state and model are read from the first movement only, which assumes
                // that all lines of a document agree on them. Series and number come from the
                // group key.
                var movimento = documento.First();
                _indicadorOperacao.Value = (int)documento.Key.IndicadorOperacao;
                _data.Value = movimento.DocLanc;
                _cnpj.Value = movimento.Cnpj.OnlyNumbers();
                _uf.Value = movimento.Estado;
                _modelo.Value = movimento.Model;
                _serie.Value = documento.Key.SeriesStr;
                _numero.Value = documento.Key.Serial;
                // The total is the sum of ValorContabil over the document's lines; for example,
                // lines of 100.00 and 50.50 give 150.50.
                _valorTotal.Value = documento.Sum(m => m.ValorContabil);

                AppendLine(stringBuilder);
                // The children receive the same group right after the master line, so each
                // document's analytic and product lines follow its own master line in the file.
                RegistroFilhos.Append(stringBuilder, documento);
            }
        }

        /// <summary>As linhas do 03, com as dos analíticos e de produto, para o totalizador (registro 06).</summary>
        public override Dictionary<string, long> GetCountSum()
        {
            // Starts from this register's own counts and adds each child's dictionary into it,
            // summing when a key already exists: {k: 3} plus a child's {k: 2} gives k: 5.
            // SelectMany throws if RegistroFilhos is null.
            var soma = base.GetCountSum();
            foreach (var item in RegistroFilhos.SelectMany(f => f.GetCountSum()))
            {
                soma.TryGetValue(item.Key, out var total);
                soma[item.Key] = total + item.Value;
            }
            return soma;
        }
    }

    /// <summary>Registro 03, tipo A: os totais do documento por CFOP e alíquota do ICMS (valor, base e ICMS próprios, base e ICMS retidos).</summary>
    public class Registro03Analitico : Registro, IRegistroMovimentoFilho
    {
        private readonly AlphaGiaSp _tipo = new AlphaGiaSp("Tipo", 1, true, true, Consts.MapRegistro03Analitico);
        private readonly NumericoGiaSp _cfop = new NumericoGiaSp("Cfop", 4);
        private readonly NumericoGiaSp _valorContabil = new NumericoGiaSp("ValorContabil", 13, true, true, 2);
        private readonly NumericoGiaSp _baseIcms = new NumericoGiaSp("BaseIcms", 13, true, true, 2);
        private readonly NumericoGiaSp _aliquotaIcms = new NumericoGiaSp("AliquotaIcms", 4, true, true, 2);
        private readonly NumericoGiaSp _valorIcms = new NumericoGiaSp("ValorIcms", 13, true, true, 2);
        private readonly NumericoGiaSp _baseIcmsSt = new NumericoGiaSp("BaseIcmsSt", 13, true, true, 2);
        private readonly NumericoGiaSp _valorIcmsSt = new NumericoGiaSp("ValorIcmsSt", 13, true, true, 2);

        public Registro03Analitico(ICat1799Store storeCat1799) : base("03")
        {
            AddField(_tipo);
            AddField(_cfop);
            AddField(_valorContabil);
            AddField(_baseIcms);
            AddField(_aliquotaIcms);
            AddField(_valorIcms);
            AddField(_baseIcmsSt);
            AddField(_valorIcmsSt);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Writes one line per distinct pair of CFOP and ICMS rate, ordered by the CFOP key as
            // stored. Because OrderBy is stable, groups with the same CFOP but different rates
            // keep their first-appearance order. For example, (5102, 18) 100, (5102, 18) 40 and
            // (5102, 12) 60 give two lines: 140 and 60.
            foreach (var analitico in movimentos.GroupBy(m => new { m.Cfop, m.AliqIcms }).OrderBy(a => a.Key.Cfop))
            {
                _cfop.Value = analitico.Key.Cfop.OnlyNumbers();
                _valorContabil.Value = analitico.Sum(m => m.ValorContabil);
                _baseIcms.Value = analitico.Sum(m => m.BaseIcms);
                _aliquotaIcms.Value = analitico.Key.AliqIcms;
                _valorIcms.Value = analitico.Sum(m => m.ValorIcms);
                _baseIcmsSt.Value = analitico.Sum(m => m.BaseIcmsSt);
                _valorIcmsSt.Value = analitico.Sum(m => m.ValorIcmsSt);

                AppendLine(stringBuilder);
            }
        }
    }

    /// <summary>Registro 03, tipo P: cada item do documento (código da mercadoria do registro 04, CFOP, quantidade, valor, base e ICMS retidos).</summary>
    public class Registro03Produto : Registro, IRegistroMovimentoFilho
    {
        private readonly AlphaGiaSp _tipo = new AlphaGiaSp("Tipo", 1, true, true, Consts.MapRegistro03Produto);
        private readonly AlphaGiaSp _codigoMercadoria = new AlphaGiaSp("CodigoMercadoria", 14);
        private readonly NumericoGiaSp _cfop = new NumericoGiaSp("Cfop", 4);
        private readonly NumericoGiaSp _quantidade = new NumericoGiaSp("Quantidade", 11, true, true, 3);
        private readonly NumericoGiaSp _valorMercadoria = new NumericoGiaSp("ValorMercadoria", 13, true, true, 2);
        private readonly NumericoGiaSp _baseIcmsSt = new NumericoGiaSp("BaseIcmsSt", 13, true, true, 2);
        private readonly NumericoGiaSp _valorIcmsSt = new NumericoGiaSp("ValorIcmsSt", 13, true, true, 2);

        public Registro03Produto(ICat1799Store storeCat1799) : base("03")
        {
            AddField(_tipo);
            AddField(_codigoMercadoria);
            AddField(_cfop);
            AddField(_quantidade);
            AddField(_valorMercadoria);
            AddField(_baseIcmsSt);
            AddField(_valorIcmsSt);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // No grouping or sorting here: one line per movement, in the order of the list
            // received.
            foreach (var movimento in movimentos)
            {
                _codigoMercadoria.Value = movimento.Item;
                _cfop.Value = movimento.Cfop.OnlyNumbers();
                _quantidade.Value = movimento.Qtd;
                _valorMercadoria.Value = movimento.ValorMercadoria;
                _baseIcmsSt.Value = movimento.BaseIcmsSt;
                _valorIcmsSt.Value = movimento.ValorIcmsSt;

                AppendLine(stringBuilder);
            }
        }
    }
}
