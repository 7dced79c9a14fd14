/*
 * Writes the item lines of C510 beneath a parent document, one line per movement, in LineNum
 * order. The parent passes its group of movements as the first extra argument; RegistroC500 passes
 * its grouped movements this way. The 20 fields are registered once in the constructor and do not
 * depend on a layout version. Unlike C500, nothing is summed here, so each line reflects a single
 * movement.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    /// <summary>
    /// The field objects are shared by every line and overwritten for each movement before it is
    /// written.
    /// </summary>
    public class RegistroC510 : Registro, IRegistroEstabelecimento
    {
        private readonly Numerico _numItem = new Numerico("NUM_ITEM", 3, true);

        private readonly Alpha _codItem = new Alpha("COD_ITEM", 60);

        private readonly Numerico _codClassificacao = new Numerico("COD_CLASS", 4, true);

        private readonly Numerico _qtde = new Numerico("QTD", 1, true);

        private readonly Alpha _unidade = new Alpha("UNID", 6);

        private readonly Numerico _valorItem = new Numerico("VL_ITEM", 18, false, false, 2);

        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 18, false, false, 2);

        private readonly NumericoCodigoIdentificacao _cstIcms = new NumericoCodigoIdentificacao("CST_ICMS", 3);

        private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4);

        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 18, false, false, 2);

        private readonly Numerico _aliqIcms = new Numerico("ALIQ_ICMS", 6, false, false, 2);

        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 18, false, false, 2);

        private readonly Numerico _valorBaseIcmsSt = new Numerico("VL_BC_ICMS_ST", 18, false, false, 2);

        private readonly Numerico _aliqSt = new Numerico("ALIQ_ST", 6, true, false, 2);

        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST", 18, false, false, 2);

        private readonly Alpha _indReceita = new Alpha("IND_REC", 1);

        private readonly Alpha _codParticipante = new Alpha("COD_PART", 60);

        private readonly Numerico _valorPis = new Numerico("VL_PIS", 18, false, false, 2);

        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 18, false, false, 2);

        private readonly Alpha _codConta = new Alpha("COD_CTA", 30);

        /// <summary>
        /// Takes no store, so the field set is the same for every layout version.
        /// </summary>
        public RegistroC510() : base("C510")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_numItem);
            AddField(_codItem);
            AddField(_codClassificacao);
            AddField(_qtde);
            AddField(_unidade);
            AddField(_valorItem);
            AddField(_valorDesconto);
            AddField(_cstIcms);
            AddField(_cfop);
            AddField(_valorBaseIcms);
            AddField(_aliqIcms);
            AddField(_valorIcms);
            AddField(_valorBaseIcmsSt);
            AddField(_aliqSt);
            AddField(_valorIcmsSt);
            AddField(_indReceita);
            AddField(_codParticipante);
            AddField(_valorPis);
            AddField(_valorCofins);
            AddField(_codConta);
        }

        /// <summary>Os itens do documento de energia elétrica, gás ou água (C500): uma linha por linha do documento.</summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The first extra argument must be an IEnumerable of Movimento. Sorting by LineNum
            // makes NUM_ITEM follow the document's line order, whatever order the group arrived
            // in.
            foreach (var movimento in (chaveRegistroSuperior[0] as IEnumerable<Movimento>).OrderBy(c => c.LineNum))
            {
                // LineNum is treated as zero-based, so LineNum 0 is written as item 1 and LineNum
                // 4 as item 5.
                _numItem.Value = movimento.LineNum + 1;
                _codItem.Value = movimento.ItemCode;
                _codClassificacao.Value = movimento.CodClassificacaoItem;
                _qtde.Value = movimento.Qtd;
                _unidade.Value = movimento.UnitMsr;
                _valorItem.Value = movimento.ValorMercadoria;
                _valorDesconto.Value = movimento.ValorDesconto;
                _cstIcms.Value = movimento.CstIcms.OnlyNumbers();
                _cfop.Value = movimento.Cfop;
                _valorBaseIcms.Value = movimento.BaseIcms;
                _aliqIcms.Value = movimento.AliqIcms;
                _valorIcms.Value = movimento.ValorIcms;
                _valorBaseIcmsSt.Value = movimento.BaseIcmsSt;
                _aliqSt.Value = movimento.AliqIcmsSt;
                _valorIcmsSt.Value = movimento.ValorIcmsSt;
                // Only a MovTerceiros of exactly "Y" gives IND_REC "1" and fills COD_PART with the
                // movement's participant code. Any other value, including null, gives "0" and an
                // empty participant code.
                _indReceita.Value = movimento.MovTerceiros == "Y" ? "1" : "0";
                _codParticipante.Value = movimento.MovTerceiros == "Y" ? movimento.CodigoParticipante : string.Empty;
                _valorPis.Value = movimento.ValorPis;
                _valorCofins.Value = movimento.ValorCofins;
                _codConta.Value = movimento.AccountCode;

                // Written once per movement, after every field above has been reassigned for it.
                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// This overload, which takes an Estabelecimento, has an empty body, so calling it adds no
        /// lines to the builder.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
        }
    }
}
