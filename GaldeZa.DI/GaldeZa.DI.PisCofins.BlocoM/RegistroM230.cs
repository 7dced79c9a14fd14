/*
 * Writes M230 lines, one per PisCofinsM230 entry found in the lists a parent writer hands over.
 * Each line carries the CNPJ, the sales, unreceived and deferred amounts, and the credit type
 * code. Like the other child writers, it scans an IEnumerable<object> and acts only on elements
 * that are List<PisCofinsM230>. It reuses one set of field objects, so each entry's six values are
 * assigned before AppendLine writes them.
 */
using System.Collections.Generic;
using GaldeZa.DI.InhServ;
using GaldeZa.DI.PisCofins.Dao;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoM
{
    public class RegistroM230 : Registro, IRegistroFilho
    {
        #region Atributos

        private readonly IContribStore _contribStore;

        /// <summary>
        /// CNPJ identifiers have 14 digits, which matches the size given to this identification
        /// field.
        /// </summary>
        private readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ", 14, true);
        private readonly Numerico _valorVendas = new Numerico("VL_VEND", 19, true, false, 2);
        private readonly Numerico _valorNaoRecebido = new Numerico("VL_NAO_RECEB", 19, true, false, 2);
        private readonly Numerico _valorContribuicaoDiferida = new Numerico("VL_CONT_DIF", 19, true, false, 2);
        private readonly Numerico _valorCreditoDiferido = new Numerico("VL_CRED_DIF", 19, false, false, 2);
        private readonly Alpha _tipoCreditoDiferido = new Alpha("COD_CRED", 3);

        #endregion

        #region Construtores

        public RegistroM230(IContribStore contribStore) : base("M230")
        {
            _contribStore = contribStore;
            AddiFields();
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Registration order is the column order of the line, from CNPJ first to the credit type
        /// code last.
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

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            foreach (var item in registros)
            {
                // A sequence with no matching list, or with only empty ones, writes nothing.
                List<PisCofinsM230> myM230s = item as List<PisCofinsM230>;
                if (myM230s != null)
                {
                    foreach (var m230 in myM230s)
                    {
                        _cnpj.Value = m230.Cnpj;
                        _valorVendas.Value = m230.ValorVenda;
                        _valorNaoRecebido.Value = m230.ValorNaoRecebido;
                        _valorContribuicaoDiferida.Value =  m230.ValorContribDiferida;
                        _valorCreditoDiferido.Value = m230.ValorCreditoDiferido;
                        _tipoCreditoDiferido.Value = m230.CodigoTipoCredito;

                        AppendLine(stringBuilder);
                    }
                }
            }
        }

        #endregion
    }
}
