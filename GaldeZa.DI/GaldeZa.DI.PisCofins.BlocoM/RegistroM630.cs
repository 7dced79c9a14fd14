/*
 * Writes one M630 line for each PisCofinsM630 found in lists within the registros sequence. The
 * CNPJ, sales value, unreceived value, deferred contribution, deferred credit and credit type code
 * are copied into reused fields before each AppendLine. The output depends only on the registros
 * passed to Append.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.PisCofins.Settings;

namespace GaldeZa.DI.PisCofins.BlocoM
{
    public class RegistroM630 : Sped.Registro, Sped.IRegistroFilho
    {
        #region Builders       

        public RegistroM630(IContribStore storeContrib) : base("M630")
        {
            AddiFields();
        }
        #endregion

        #region  Privates Properties
        /// <summary>
        /// Sized for 14 positions, the length of a Brazilian CNPJ.
        /// </summary>
        private readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ", 14);
        private readonly Numerico _valorVendas = new Numerico("VL_VEND", 19);
        private readonly Numerico _valorNaoRecebido = new Numerico("VL_NAO_RECEB", 19);
        private readonly Numerico _valorContribuicaoDiferida = new Numerico("VL_CONT_DIF", 19);
        private readonly Numerico _valorCreditoDiferido = new Numerico("VL_CRED_DIF", 19, false);
        private readonly Alpha _tipoCreditoDiferido = new Alpha("COD_CRED", 3, false);
        #endregion

        #region Privates methods
        /// <summary>
        /// The six fields are registered once, in this order, and are reassigned per item rather
        /// than recreated.
        /// </summary>
        void AddiFields()
        {
            AddField(_cnpj);
            AddField(_valorVendas);
            AddField(_valorNaoRecebido);
            AddField(_valorContribuicaoDiferida);
            AddField(_valorCreditoDiferido);
            AddField(_tipoCreditoDiferido);
        }
        #endregion

        #region Publics Methods

        public override void Append(Sped.IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(Sped.IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            // An empty sequence yields no lines. A null one throws when enumeration starts.
            foreach (var item in registros)
            {
                // Matching is by type only, so lists holding other record types, or loose
                // PisCofinsM630 objects, are ignored.
                if (item is List<PisCofinsM630> lista)
                {
                    foreach (var pisCofinsM630 in lista)
                    {
                        // All six values come from the same item and are set before AppendLine, so
                        // each line describes exactly one item.
                        _cnpj.Value = pisCofinsM630.Cnpj;
                        _valorVendas.Value = pisCofinsM630.ValorVenda;
                        _valorNaoRecebido.Value = pisCofinsM630.ValorNaoRecebido;
                        _valorContribuicaoDiferida.Value = pisCofinsM630.ValorContribDiferida;
                        _valorCreditoDiferido.Value = pisCofinsM630.ValorCreditoDiferido;
                        _tipoCreditoDiferido.Value = pisCofinsM630.CodigoTipoCredito;
                        AppendLine(stringBuilder);
                    }
                }
            }
        }
        #endregion

    }
}
