using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using TaxOne.Tipos;

namespace GaldeZa.DI.SpedFiscal.Bloco0
{
    /// <summary>
    /// Emits one "0500" line for each chart-of-accounts entry in the fiscal store.
    /// </summary>
    public class Registro0500 : Registro, IRegistroEstabelecimento
    {
        #region Fields
        private readonly IFiscalStore _fiscalStore;

        private readonly NumericoData _dataAlteracao = new NumericoData("DT_ALT", true);
        private readonly NumericoCodigoIdentificacao _codigoNatureza = new NumericoCodigoIdentificacao("COD_NAT_CC", 2, true);
        private readonly Alpha _indicadorTipoConta = new Alpha("IND_CTA", 255);
        private readonly Numerico _nivel = new Numerico("NIVEL", 5, true);
        private readonly Alpha _codigoConta = new Alpha("COD_CTA", 60);
        private readonly Alpha _nomeConta = new Alpha("NOME_CTA", 60);

        private Estabelecimento _estabelecimento;
        #endregion

        #region Construtores
        public Registro0500(IFiscalStore fiscalStore) : base("0500")
        {
            _fiscalStore = fiscalStore;

            //Configurar campos a fazerem parte do registro
            AddFields();
        }
        #endregion

        private void AddFields()
        {
            AddField(_dataAlteracao);
            AddField(_codigoNatureza);
            AddField(_indicadorTipoConta);
            AddField(_nivel);
            AddField(_codigoConta);
            AddField(_nomeConta);
        }

        /// <summary>
        /// Função que monta as colunas do registro a ser implementado joga no arquivo que deve ser gerado
        /// </summary>
        /// <param name="stringBuilder">Instância do objeto do arquivo a ser gerado</param>
        /// <param name="chaveRegistroSuperior">Chave do registro superior necessária para colocar na linha a ser gerada e armazenada no arquivo</param>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Accounts changed after DataFinal are left out. An account changed exactly on
            // DataFinal is included because the comparison is <=.
            foreach(var pc in _fiscalStore.PlanoContas.Where(c => c.DataAlteracao <= _fiscalStore.DataFinal))
            {
                // The same field objects serve every line, so each account's values are set and
                // its line appended before the next account.
                SetPlanoConta(pc);

                AppendLine(stringBuilder);
            }
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;
            Append(stringBuilder);
        }

        /// <summary>
        /// Fields map one to one from PlanoConta, and code and name go through NoSpaces. Widths are
        /// 2 for COD_NAT_CC, 5 for NIVEL, and 60 for COD_CTA and NOME_CTA.
        /// </summary>
        private void SetPlanoConta(PlanoConta planoConta)
        {
            _dataAlteracao.Value = planoConta.DataAlteracao;
            _codigoNatureza.Value = planoConta.CodigoNatureza;
            _indicadorTipoConta.Value = planoConta.IndicadorTipoConta;
            _nivel.Value = planoConta.Nivel;
            _codigoConta.Value = planoConta.CodigoConta.NoSpaces();
            _nomeConta.Value = planoConta.NomeConta.NoSpaces();
        }
    }
}
