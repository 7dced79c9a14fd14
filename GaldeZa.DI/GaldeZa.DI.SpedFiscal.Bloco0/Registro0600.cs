using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.Bloco0
{
    /// <summary>
    /// Writes "0600" cost-center lines from two sources in turn: the block G period list first,
    /// then the store's own list.
    /// </summary>
    public class Registro0600 : Registro
    {
        #region Fields
        private readonly IFiscalStore _storeFiscal;
        private readonly NumericoData DT_ALT = new NumericoData("DT_ALT", true);
        private readonly Alpha COD_CCUS = new Alpha("COD_CCUS", 60);
        private readonly Alpha CCUS = new Alpha("CCUS", 60);
        #endregion

        public Registro0600(IFiscalStore storeFiscal) : base("0600")
        {
            this._storeFiscal = storeFiscal;

            //Configurar campos a fazerem parte do registro
            AddFields();
        }

        private void AddFields()
        {
            AddField(this.DT_ALT);
            AddField(this.COD_CCUS);
            AddField(this.CCUS);
        }

        /// <summary>
        /// Função que monta as colunas do registro a ser implementado joga no arquivo que deve ser gerado
        /// </summary>
        /// <param name="stringBuilder">Instância do objeto do arquivo a ser gerado</param>
        /// <param name="chaveRegistroSuperior">Chave do registro superior necessária para colocar na linha a ser gerada e armazenada no arquivo</param>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach(var centroCusto in this._storeFiscal.BlocoGPeriodo.CentroCustos)
            {
                // Block G cost centers use DataInclusao as DT_ALT, while the second loop uses
                // DataAlteracao.
                this.DT_ALT.Value = centroCusto.DataInclusao;
                this.COD_CCUS.Value = centroCusto.CentroCustoCodigo;
                this.CCUS.Value = centroCusto.CentroCustoNome;

                AppendLine(stringBuilder);
            }

            // Nothing removes duplicates between the two loops; a cost center present in both
            // lists produces two lines.
            foreach(var centroCusto in this._storeFiscal.CentroCustos)
            {
                this.DT_ALT.Value = centroCusto.DataAlteracao;
                this.COD_CCUS.Value = centroCusto.Codigo;
                this.CCUS.Value = centroCusto.Nome;

                AppendLine(stringBuilder);
            }
        }
    }
}
