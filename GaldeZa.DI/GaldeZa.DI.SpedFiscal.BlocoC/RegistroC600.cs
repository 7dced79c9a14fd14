/*
 * Builds the C600 consolidation from the movements passed as the first element of
 * chaveRegistroSuperior. Rows are grouped by model, municipality, series, subseries, consumption
 * class and document date, and one line is written per group. Inside each group, documents are
 * identified by ObjType and DocEntry and counted, while every monetary and quantity total uses
 * only rows not flagged Cancelado. The twenty-one field objects are shared state reused across
 * lines, and each pass sets all of them before AppendLine.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC600 : Registro, IRegistroEstabelecimento
    {
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, isFixed: true);
        private readonly NumericoCodigoIdentificacao _codigoMunicipio = new NumericoCodigoIdentificacao("COD_MUN", 7, false);
        private readonly Alpha _serie = new Alpha("SER", 4, false);
        private readonly Numerico _subSerie = new Numerico("SUB", 3, true, false, 0);
        private readonly Numerico _codigoClasseConsumo = new Numerico("COD_CONS", 2, false, false, 0);
        private readonly Numerico _quantidadeDocumentos = new Numerico("QTD_CONS", 18, true, false, 0);
        private readonly Numerico _quantidadeDocumentosCancelados = new Numerico("QTD_CANC", 18, true, false, 0);
        private readonly NumericoData _dataDocumentos = new NumericoData("DT_DOC", true);
        private readonly Numerico _valorDocumentos = new Numerico("VL_DOC", 18, true, false, 2);
        private readonly Numerico _valorDescontos = new Numerico("VL_DESC", 18);
        private readonly Numerico _consumoTotal = new Numerico("CONS", 18, false, false, 0);
        private readonly Numerico _valorFornecimento = new Numerico("VL_FORN", 18);
        private readonly Numerico _valorServicoNaoTribIcms = new Numerico("VL_SERV_NT", 18);
        private readonly Numerico _valorTerceiricazao = new Numerico("VL_TERC", 18);
        private readonly Numerico _valorDespesasAcessorias = new Numerico("VL_DA", 18);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 18);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 18);
        private readonly Numerico _valorBaseIcmsSt = new Numerico("VL_BC_ICMS_ST", 18);
        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST", 18);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 18, true);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 18, true);


        public RegistroC600()
            : base("C600")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigoModelo);
            AddField(_codigoMunicipio);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_codigoClasseConsumo);
            AddField(_quantidadeDocumentos);
            AddField(_quantidadeDocumentosCancelados);
            AddField(_dataDocumentos);
            AddField(_valorDocumentos);
            AddField(_valorDescontos);
            AddField(_consumoTotal);
            AddField(_valorFornecimento);
            AddField(_valorServicoNaoTribIcms);
            AddField(_valorTerceiricazao);
            AddField(_valorDespesasAcessorias);
            AddField(_valorBaseIcms);
            AddField(_valorIcms);
            AddField(_valorBaseIcmsSt);
            AddField(_valorIcmsSt);
            AddField(_valorPis);
            AddField(_valorCofins);
        }

        /// <summary>
        /// Consolidação diária das notas de energia elétrica, água e gás (modelos 06, 28 e 29) de saída: uma linha por
        /// modelo, município, série, subsérie, classe de consumo e dia.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The argument must hold at least one element, and that first element must be an
            // IEnumerable<Movimento>. Otherwise the as cast gives null and GroupBy throws
            // ArgumentNullException. Because DocDate is in the key, each day gets its own line.
            var consolidados = (chaveRegistroSuperior[0] as IEnumerable<Movimento>).GroupBy(c => new
            {
                c.Model,
                c.CodigoIbgeMunicipio,
                c.SeriesStr,
                c.SubStr,
                c.CodigoClasseConsumo,
                c.DocDate
            });

            foreach (var consolidado in consolidados)
            {
                // Counting groups of ObjType and DocEntry, not rows, keeps a document with several
                // rows from being counted more than once in QTD_CONS.
                var documentos = consolidado.GroupBy(c => new { c.ObjType, c.DocEntry }).ToList();
                // Cancelled rows still count as documents above, but they are left out of every
                // sum below.
                var validos = consolidado.Where(c => !c.Cancelado).ToList();

                _codigoModelo.Value = consolidado.Key.Model;
                _codigoMunicipio.Value = consolidado.Key.CodigoIbgeMunicipio;
                _serie.Value = consolidado.Key.SeriesStr;
                _subSerie.Value = consolidado.Key.SubStr;
                _codigoClasseConsumo.Value = consolidado.Key.CodigoClasseConsumo;
                _quantidadeDocumentos.Value = documentos.Count;
                // A document counts as cancelled only if all its rows are. For example, three
                // documents, one fully cancelled and one with one of two rows cancelled, give
                // QTD_CONS 3 and QTD_CANC 1, and the cancelled row of the partly cancelled
                // document is still excluded from the sums.
                _quantidadeDocumentosCancelados.Value = documentos.Count(d => d.All(c => c.Cancelado));
                _dataDocumentos.Value = consolidado.Key.DocDate;
                _valorDocumentos.Value = validos.Sum(c => c.ValorContabil);
                _valorDescontos.Value = validos.Sum(c => c.ValorDesconto);
                _consumoTotal.Value = validos.Sum(c => c.Qtd);
                // ItemServico splits the merchandise value in two: non-service rows go to VL_FORN
                // and service rows to VL_SERV_NT. The two therefore add up to the ValorMercadoria
                // of all valid rows.
                _valorFornecimento.Value = validos.Where(c => !c.ItemServico).Sum(c => c.ValorMercadoria);
                _valorServicoNaoTribIcms.Value = validos.Where(c => c.ItemServico).Sum(c => c.ValorMercadoria);
                // Only the exact string Y counts as third-party; any other value, including a
                // lowercase y or null, is left out. This sum overlaps the two above rather than
                // splitting them further.
                _valorTerceiricazao.Value = validos.Where(c => c.MovTerceiros == "Y").Sum(c => c.ValorMercadoria);
                _valorDespesasAcessorias.Value = validos.Sum(c => c.ValorOutrasDa);
                _valorBaseIcms.Value = validos.Sum(c => c.BaseIcms);
                _valorIcms.Value = validos.Sum(c => c.ValorIcms);
                _valorBaseIcmsSt.Value = validos.Sum(c => c.BaseIcmsSt);
                _valorIcmsSt.Value = validos.Sum(c => c.ValorIcmsSt);
                _valorPis.Value = validos.Sum(c => c.ValorPis);
                _valorCofins.Value = validos.Sum(c => c.ValorCofins);

                AppendLine(stringBuilder);
            }
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
        }
    }
}
