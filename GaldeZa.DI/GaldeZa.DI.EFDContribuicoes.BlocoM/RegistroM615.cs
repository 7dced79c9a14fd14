/*
 * Formats M615 adjustment lines from PisCofinsM615 items. Nine field objects are registered with
 * the Registro base in the constructor. The list-based Append fills them from each item and calls
 * AppendLine, giving one line per item. The same field objects are overwritten item after item, so
 * values stay in place until the next item replaces them.
 */
using System.Collections.Generic;

using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.PisCofins.Settings;

namespace GaldeZa.DI.EFDContribuicoes.BlocoM
{
    public class RegistroM615 : Registro, IRegistroFilho
    {
        private readonly IContribStore _storeContrib;

        private readonly Alpha _indicadorAjuste = new Alpha("IND_AJ_BC", 1, false, true);
        private readonly Numerico _valorAjuste = new Numerico("VL_AJ_BC", 19, true, false, 2);
        private readonly NumericoCodigoIdentificacao _codigoAjuste = new NumericoCodigoIdentificacao("COD_AJ_BC", 2);
        private readonly Alpha _numeroDocumento = new Alpha("NUM_DOC", 255);
        private readonly Alpha _descricaoAjuste = new Alpha("DESCR_AJ_BC", 255);
        private readonly NumericoData _dataReferenciaAjuste = new NumericoData("DT_REF", false);
        private readonly Alpha _codigoDaConta = new Alpha("COD_CTA", 255);
        private readonly Alpha _cnpj = new Alpha("CNPJ", 14);
        private readonly Alpha _infoComplementar = new Alpha("INFO_COMPL", 255);
        public RegistroM615(IContribStore storeContrib)
            : base("M615")
        {
            _storeContrib = storeContrib;
            AddiFields();
        }

        /// <summary>
        /// Called once, from the constructor; the AddField order is the order in which the base
        /// class receives the nine fields.
        /// </summary>
        private void AddiFields()
        {
            AddField(_indicadorAjuste);
            AddField(_valorAjuste);
            AddField(_codigoAjuste);
            AddField(_numeroDocumento);
            AddField(_descricaoAjuste);
            AddField(_dataReferenciaAjuste);
            AddField(_codigoDaConta);
            AddField(_cnpj);
            AddField(_infoComplementar);
        }

        /// <summary>
        /// Has no body, so calls through the params overload write no M615 lines.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        /// <summary>
        /// Only elements that are a List&lt;PisCofinsM615&gt; are used; any other object in
        /// registros is ignored, and a null element fails the type test and is skipped too.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            foreach (var registro in registros)
            {
                if (registro is List<PisCofinsM615> registrosM615)
                {
                    foreach (var item in registrosM615)
                    {
                        _indicadorAjuste.Value = item.IndTipoAjusteId;
                        _valorAjuste.Value = item.ValorAjuste;
                        _codigoAjuste.Value = item.CodAjuste;
                        // NUM_DOC is filled from the item's NumProcesso.
                        _numeroDocumento.Value = item.NumProcesso;
                        _descricaoAjuste.Value = item.DescricaoAjuste;
                        // DT_REF takes the item's DocDate.
                        _dataReferenciaAjuste.Value = item.DocDate;
                        _codigoDaConta.Value = item.CodigoDaContaAnalitica;
                        _cnpj.Value = item.CnpjDoEstabelecimento;
                        _infoComplementar.Value = item.InformacaoComplementar;
                        // All nine assignments come first, so the line written here reflects one
                        // item only.
                        AppendLine(stringBuilder);
                    }
                }
            }
        }

    }
}
