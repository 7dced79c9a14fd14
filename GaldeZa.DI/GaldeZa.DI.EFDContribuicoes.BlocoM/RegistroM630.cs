/*
 * Formats M630 lines from PisCofinsM630 items. Six fields are registered in the constructor, and
 * the list-based Append sets them from each item and calls AppendLine, writing one line per item.
 */
using System.Collections.Generic;

using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.PisCofins.Settings;

namespace GaldeZa.DI.EFDContribuicoes.BlocoM
{
    public class RegistroM630 : Registro, IRegistroFilho
    {
        private readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ", 14);
        private readonly Numerico _valorVendas = new Numerico("VL_VEND", 19, true, false, 2);
        private readonly Numerico _valorNaoRecebido = new Numerico("VL_NAO_RECEB", 19, true, false, 2);
        private readonly Numerico _valorContribuicaoDiferida = new Numerico("VL_CONT_DIF", 19, true, false, 2);
        private readonly Numerico _valorCreditoDiferido = new Numerico("VL_CRED_DIF", 19, false, false, 2);
        private readonly Alpha _tipoCreditoDiferido = new Alpha("COD_CRED", 3);

        public RegistroM630(IContribStore storeContrib)
            : base("M630")

        {
            AddiFields();
        }

        /// <summary>
        /// Called once, from the constructor; the AddField order is the order in which the base
        /// class receives the six fields.
        /// </summary>
        private void AddiFields()
        {
            AddField(_cnpj);
            AddField(_valorVendas);
            AddField(_valorNaoRecebido);
            AddField(_valorContribuicaoDiferida);
            AddField(_valorCreditoDiferido);
            AddField(_tipoCreditoDiferido);
        }

        /// <summary>
        /// Empty body; this overload writes no lines.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        /// <summary>
        /// Any element that is not a List&lt;PisCofinsM630&gt; is passed over. The same field
        /// objects are refilled for each item, so three items across the input give three lines and
        /// leave the third item's values set.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            foreach (var registro in registros)
            {
                if (registro is List<PisCofinsM630> registrosM630)
                {
                    foreach (var item in registrosM630)
                    {
                        _cnpj.Value = item.Cnpj;
                        _valorVendas.Value = item.ValorVenda;
                        _valorNaoRecebido.Value = item.ValorNaoRecebido;
                        _valorContribuicaoDiferida.Value = item.ValorContribDiferida;
                        _valorCreditoDiferido.Value = item.ValorCreditoDiferido;
                        _tipoCreditoDiferido.Value = item.CodigoTipoCredito;
                        // Written only after all six fields hold the current item's values.
                        AppendLine(stringBuilder);
                    }
                }
            }
        }
    }
}
