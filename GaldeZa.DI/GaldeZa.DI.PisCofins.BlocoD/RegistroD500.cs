/*
 * Writes one D500 line for each document among the store's movements, plus the child lines that
 * follow it. The movements are filtered to models "21" and "22", the current establishment, credit
 * entries and the listed situation codes. They are then grouped by ObjType and DocEntry. The first
 * row of each group supplies the header fields, and the amount fields are sums over every row in
 * the group. After each D500 line, every child register receives that document's rows and writes
 * its own lines. The establishment must be set through the Append overload that takes an
 * Estabelecimento, because the filter reads _estabelecimento.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Context;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.PisCofins.BlocoD
{
    public class RegistroD500 : Registro, IRegistroEstabelecimento
    {

        /// <summary>
        /// Model codes kept by SomenteModelos; movements with any other model produce no D500 line.
        /// </summary>
        private static readonly string[] modelosRegistroD500 = { "21", "22" };
        /// <summary>
        /// Situation codes kept by SomenteSituacoes; other situations are excluded before grouping.
        /// </summary>
        private static readonly string[] situacoesRegistroD500 = { "00", "01", "02", "03", "06", "07", "08" };

        private readonly IContribStore _storeContrib;
        /// <summary>
        /// Not readonly because it is replaced on each call to the establishment overload of
        /// Append. Until that first call it is null.
        /// </summary>
        private Estabelecimento _estabelecimento;
        /// <summary>
        /// Child registers that are called once per document group, each with that group's rows.
        /// </summary>
        private readonly List<IRegistroMovimentoFilho> _registrosMovimentos;

        /// <summary>
        /// These field objects are shared across all documents. Append overwrites each Value before
        /// writing every line, so nothing carries over between documents unless a field is skipped.
        /// </summary>
        private readonly Numerico _indicadorOperacao = new Numerico("IND_OPER", 1, true, false, 0);
        private readonly Numerico _indicadorEmitente = new Numerico("IND_EMIT", 1, true, false, 0);
        private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 60, false, true, null);
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, false, true, null);
        private readonly NumericoCodigoIdentificacao _codigoSituacao = new NumericoCodigoIdentificacao("COD_SIT", 2, true);
        private readonly Alpha _serie = new Alpha("SER", 4, false, false, null);
        private readonly Alpha _subSerie = new Alpha("SUB", 3, false, false, null);
        private readonly Numerico _numeroDocumento = new Numerico("NUM_DOC", 9, true, false, 0);
        private readonly NumericoData _dataDocumento = new NumericoData("DT_DOC", true);
        private readonly NumericoData _dataAquisicao = new NumericoData("DT_A_P", false);
        private readonly Numerico _valorDocumento = new Numerico("VL_DOC", 19, true, false, 2);
        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 19, false, false, 2);
        private readonly Numerico _valorPrestServico = new Numerico("VL_SERV", 19, true, false, 2);
        private readonly Numerico _valorServicoNaoTrib = new Numerico("VL_SERV_NT", 19, true, false, 2);
        private readonly Numerico _valorCobradoTerceiros = new Numerico("VL_TERC", 19, true, false, 2);
        private readonly Numerico _valorDespesasAcessorias = new Numerico("VL_DA", 19, true, false, 2);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 19, true, false, 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 19, false, false, 2);
        private readonly Alpha _codigoInfoComplem = new Alpha("COD_INF", 6, false, false, null);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, false, false, 2);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, false, false, 2);

        public RegistroD500(IContribStore storeContrib, List<IRegistroMovimentoFilho> registrosFilhos) : base("D500")
        {
            _storeContrib = storeContrib;
            _registrosMovimentos = registrosFilhos;

            // The children are added to Registros and also kept in _registrosMovimentos, which
            // Append uses to call them directly with the grouped rows.
            registrosFilhos.ForEach(c => Registros.Add(c));

            // Runs once, from the constructor, so each field object is registered a single time.
            AddiFields();
        }
        private void AddiFields()
        {
            AddField(_indicadorOperacao);
            AddField(_indicadorEmitente);
            AddField(_codigoParticipante);
            AddField(_codigoModelo);
            AddField(_codigoSituacao);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_numeroDocumento);
            AddField(_dataDocumento);
            AddField(_dataAquisicao);
            AddField(_valorDocumento);
            AddField(_valorDesconto);
            AddField(_valorPrestServico);
            AddField(_valorServicoNaoTrib);
            AddField(_valorCobradoTerceiros);
            AddField(_valorDespesasAcessorias);
            AddField(_valorBaseIcms);
            AddField(_valorIcms);
            AddField(_codigoInfoComplem);
            AddField(_valorPis);
            AddField(_valorCofins);
         }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // For example, three rows with the same ObjType and DocEntry form one group and yield
            // one D500 line whose VL_DOC is the sum of their three ValorContabil values.
            foreach (var group in ObterMovimentosRegistroD500().GroupBy(c => new { c.ObjType, c.DocEntry })) {
                // Header fields are taken from the first row only, so the rows of one document are
                // expected to agree on participant, model, series, number and dates.
                var mov = group.First();
                var movs = group.ToList();

                _indicadorOperacao.Value = mov.IndicadorOperacao;
                _indicadorEmitente.Value = mov.IndicadorEmitente;
                _codigoParticipante.Value = mov.CardCode;
                _codigoModelo.Value = mov.Model;
                _codigoSituacao.Value = mov.Situacao;
                _serie.Value = mov.SeriesStr;
                _subSerie.Value = mov.SubStr;
                _numeroDocumento.Value = mov.Serial;
                _dataDocumento.Value = mov.DocDoc;
                _dataAquisicao.Value = mov.DocLanc;
                
                //Itens
                _valorDocumento.Value = movs.Sum(c => c.ValorContabil);
                _valorDesconto.Value = movs.Sum(c => c.DescontoTotalLinha);
                _valorPrestServico.Value = movs.Sum(c => c.ValorMercadoria);
                _valorServicoNaoTrib.Value = movs.Sum(c => c.ValorIcsmIsentas);
                // Explicitly cleared on each iteration so no earlier value is written.
                _valorCobradoTerceiros.Value = null;
                _valorDespesasAcessorias.Value = movs.Sum(c => c.ValorOutrasDa);
                _valorBaseIcms.Value = movs.Sum(c => c.BaseIcms);
                _valorIcms.Value = movs.Sum(c => c.ValorIcms);
                _codigoInfoComplem.Value = null;
                _valorPis.Value = movs.Sum(c => c.ValorPis);
                _valorCofins.Value = movs.Sum(c => c.ValorCofins);

                // The D500 line is written before the loop below, so each child's lines follow
                // their parent document's line.
                AppendLine(stringBuilder);

                foreach (var registroMovimento in _registrosMovimentos)
                {
                    // Every child gets the same full row list for this document and applies its
                    // own filtering and grouping.
                    registroMovimento.Append(stringBuilder, movs);
                }
            }
        }

        private IEnumerable<Movimento> ObterMovimentosRegistroD500()
        {
            // The filters are chained in sequence: model, establishment, credit, situation.
            // Grouping happens afterwards in Append.
            return _storeContrib.Movimentos
                .SomenteModelos(modelosRegistroD500)
                .SomenteEstabelecimento(_estabelecimento)
                .SomenteCredito()
                .SomenteSituacoes(situacoesRegistroD500);            
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            // Sets the establishment used by ObterMovimentosRegistroD500 and then runs the shared
            // Append, which writes every matching document for that establishment.
            _estabelecimento = estabelecimento;
            Append(stringBuilder);
        }
    }
}
