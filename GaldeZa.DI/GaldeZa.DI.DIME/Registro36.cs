/*
 * Writes DIME register 36 lines: one for each row of IDimeStore.Registro36Dime, then one totals
 * line. The constructor registers fifteen fields on the base in a fixed order. Append fills those
 * same field objects from each row and calls AppendLine, so field contents are overwritten line by
 * line. The totals line reuses the fields, with nines in the code columns and sums of the eight
 * amount columns.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DIME.Settings;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.DIME
{
    public class Registro36 : RegistroDime, IRegistroMovimentoDime
    {
        private readonly IDimeStore _dimeStore;
        private readonly Alpha _quadro = new Alpha("Quadro", 2);
        private readonly NumericoCodigoIdentificacao _sequencial = new NumericoCodigoIdentificacao("Sequencial", 3);
        private readonly NumericoGiaSp _codigosDoBeneficio = new NumericoGiaSp("CodigosDoBeneficio", 4, true);
        private readonly NumericoCodigoIdentificacaoGiaSp _numeroConcessao = new NumericoCodigoIdentificacaoGiaSp("NumeroConcessao", 15);
        private readonly NumericoCodigoIdentificacao _subtipoDCIP = new NumericoCodigoIdentificacao("SubtipoDCIP", 4);
        private readonly NumericoGiaSp _baseCreditoOperacao = new NumericoGiaSp("BaseCreditoOperacao", 17, scale:2);
        private readonly NumericoGiaSp _valorIcmsExonerado = new NumericoGiaSp("ValorIcmsExonerado", 17, scale: 2);
        private readonly NumericoCodigoIdentificacao _codigoDoCalculoFUMDES = new NumericoCodigoIdentificacao("CodigoDoCalculoFUMDES", 1);
        private readonly NumericoGiaSp _valorFUMDES = new NumericoGiaSp("ValorFUMDES", 17, scale: 2);
        private readonly NumericoCodigoIdentificacao _codigoFundoSocial = new NumericoCodigoIdentificacao("CodigoFundoSocial", 1);
        private readonly NumericoGiaSp _valorFundoSocial = new NumericoGiaSp("ValorFundoSocial", 17, scale: 2);
        private readonly NumericoGiaSp _valorBaseCalculoIcmsDevolucao = new NumericoGiaSp("ValorBaseCalculoIcmsDevolucao", 17, scale: 2);
        private readonly NumericoGiaSp _valorIcmsExoneradoDevolucao = new NumericoGiaSp("ValorIcmsExoneradoDevolucao", 17, scale: 2);
        private readonly NumericoGiaSp _valorDevolucaoFUMDES = new NumericoGiaSp("ValorDevolucaoFUMDES", 17, scale: 2);
        private readonly NumericoGiaSp _valorFundoSocialADevolucoes = new NumericoGiaSp("ValorFundoSocialADevolucoes", 17, scale: 2);
        /// <summary>
        /// Only the constructor resets this counter. With 3 rows, one Append leaves it at 4, and a
        /// second Append on the same instance numbers its first row 5.
        /// </summary>
        private int _seq;

        public Registro36(IDimeStore dimeStore) : base("36")
        {
            _dimeStore = dimeStore;
            // AddFields must run here because Append only sets values on fields that are already
            // registered.
            AddFields();

            _seq = 0;
        }

        /// <summary>
        /// Registration order is the column order of the line, since the base Registro.AppendLine
        /// walks Campos in order after REG. Reordering these calls reorders the output.
        /// </summary>
        private void AddFields()
        {
            AddField(_quadro);
            AddField(_sequencial);
            AddField(_codigosDoBeneficio);
            AddField(_numeroConcessao);
            AddField(_subtipoDCIP);
            AddField(_baseCreditoOperacao);
            AddField(_valorIcmsExonerado);
            AddField(_codigoDoCalculoFUMDES);
            AddField(_valorFUMDES);
            AddField(_codigoFundoSocial);
            AddField(_valorFundoSocial);
            AddField(_valorBaseCalculoIcmsDevolucao);
            AddField(_valorIcmsExoneradoDevolucao);
            AddField(_valorDevolucaoFUMDES);
            AddField(_valorFundoSocialADevolucoes);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            foreach (var item in _dimeStore.Registro36Dime) // Tabela de Configuração do Dime Reg.36
            {
                // Incremented before use, so with the constructor's 0 the first row is numbered 1.
                _seq += 1;

                _quadro.Value = "15";
                _sequencial.Value = _seq;
                // The TTD text goes through NoSimbols before it is stored in a numeric field.
                _codigosDoBeneficio.Value = item.TTDBeneficio.NoSimbols();
                _numeroConcessao.Value = item.NumeroConcessaoTTD;
                _subtipoDCIP.Value = item.SubtipoDCIP;
                _baseCreditoOperacao.Value = item.BaseCalculoOperacao;
                _valorIcmsExonerado.Value = item.ValorIcmsConcessao;
                _codigoDoCalculoFUMDES.Value = item.CodigoFumdes;
                _valorFUMDES.Value = item.ValorFumdes;
                _codigoFundoSocial.Value = item.CodigoFundoSocial;
                _valorFundoSocial.Value = item.ValorFundoSocial;
                _valorBaseCalculoIcmsDevolucao.Value = item.ValorBaseCalcDoIcmsNf;
                _valorIcmsExoneradoDevolucao.Value = item.ValorIcmsDevolucao;
                _valorDevolucaoFUMDES.Value = item.ValorFumdesDevolucao;
                _valorFundoSocialADevolucoes.Value = item.ValorFundoSocialDevolucao;
                                
                // Every field is reassigned on each pass, so no value carries over from the
                // previous row.
                AppendLine(stringBuilder);
            }

            _seq += 1;

            // With no rows nothing is written at all, not even the totals line.
            if (!_dimeStore.Registro36Dime.Any())
                return;


            _quadro.Value = "15";
            // The nines fill each code field to its declared size argument: 999 for 3, 9999 for 4,
            // fifteen nines for 15, and 9 for the two fields declared with 1.
            _sequencial.Value = 999;
            _codigosDoBeneficio.Value = 9999;
            _numeroConcessao.Value = 999999999999999L;
            _subtipoDCIP.Value = 9999;

            // Each amount is the sum over all rows; for example, base values 100.00 and 50.25 give
            // 150.25.
            _baseCreditoOperacao.Value =
                _dimeStore.Registro36Dime.Sum(c => c.BaseCalculoOperacao);

            _valorIcmsExonerado.Value =
                _dimeStore.Registro36Dime.Sum(c => c.ValorIcmsConcessao);

            _codigoDoCalculoFUMDES.Value = 9;
            _valorFUMDES.Value =
                _dimeStore.Registro36Dime.Sum(c => c.ValorFumdes);
            _codigoFundoSocial.Value = 9;
            _valorFundoSocial.Value =
                _dimeStore.Registro36Dime.Sum(c => c.ValorFundoSocial);

            _valorBaseCalculoIcmsDevolucao.Value =
                _dimeStore.Registro36Dime.Sum(c => c.ValorBaseCalcDoIcmsNf);

            _valorIcmsExoneradoDevolucao.Value =
                _dimeStore.Registro36Dime.Sum(c => c.ValorIcmsDevolucao);

            _valorDevolucaoFUMDES.Value =
                _dimeStore.Registro36Dime.Sum(c => c.ValorFumdesDevolucao);

            _valorFundoSocialADevolucoes.Value =
                _dimeStore.Registro36Dime.Sum(c => c.ValorFundoSocialDevolucao);

            AppendLine(stringBuilder);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            
        }
    }
}
