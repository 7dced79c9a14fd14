/*
 * Writes the single 0400 line that identifies the declaring dependency. It combines the store's
 * Estabelecimento, the current DesIfPeriodo and the Entidade that period points to. The record
 * code is fixed once in the constructor. Append takes the next number from the shared line
 * counter, fills every field and emits one line. CNPJ-based fields hold six trailing digits, and
 * whether they come from the period's CNPJ_Rep_Rclh or the establishment's own CNPJ depends on
 * whether the period declares its own accounting.
 */
using System.Collections.Generic;
using Obberel.DI.B1.Helpers;
using GaldeZa.DI.B1.ObjetosSAP;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.TabelasTemporarias;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DES_IF.Layout.Registos
{
    public class Registro0400_Identificacao_da_Dependencia : RegistroDesIf, IRegistroMovimentoDesIf
    {
        private readonly IDesIfStore _desIfStore;
        #region Declaração dos campos

        private readonly Alpha numeroLinha = new Alpha("Número sequencial que identifica a linha do arquivo", 8);
        private readonly Alpha reg = new Alpha("Texto fixo contendo 0400", 4);
        private readonly Alpha Cod_Depe = new Alpha("Inscrição Municipal da Dependência", 15);
        private readonly Alpha Indr_Insc_Munl = new Alpha("Indica se Inscrição Municipal foi informada no campo Cod_Depe", 1);
        private readonly Alpha CNPJ_Proprio = new Alpha("Identifica o tipo de Instituição a qual se refere esta declaração, conforme Tabela de Títulos", 6);
        private readonly Alpha Tipo_Depe = new Alpha("Identificação do tipo de dependência da Instituição, conforme Tabela de Tipos de Dependência", 2);
        private readonly Alpha Endr_Depe = new Alpha("Endereço (logradouro, número, complemento, bairro)", 100);
        private readonly Alpha CNPJ_Unif = new Alpha("Identificação da dependência composta dos 6 últimos algarismos do CNPJ da dependência responsável pela contabilidade", 6);
        private readonly Alpha Cod_Munc = new Alpha("Código do município onde está estabelecida a dependência unificadora (CNPJ_Unif)", 7);
        private readonly Alpha Ctbl_Propria = new Alpha("Identifica se declarante possui contabilidade própria", 1);
        private readonly NumericoDataDesIf Dat_Inic_Para = new NumericoDataDesIf("Data de início da paralisação comunicada ao BACEN. Formato: aaaammdd");
        private readonly NumericoDataDesIf Dat_Fim_Para = new NumericoDataDesIf("Data de fim da paralisação comunicada ao BACEN. Formato: aaaammdd");

        #endregion

        public Registro0400_Identificacao_da_Dependencia(IDesIfStore DmedStore)
        {
            _desIfStore = DmedStore;
            AddFields();
            reg.Value = "0400";
        }

        private void AddFields()
        {
            AddField(numeroLinha);
            AddField(reg);
            AddField(Cod_Depe);
            AddField(Indr_Insc_Munl);
            AddField(CNPJ_Proprio);
            AddField(Tipo_Depe);
            AddField(Endr_Depe);
            AddField(CNPJ_Unif);
            AddField(Cod_Munc);
            AddField(Ctbl_Propria);
            AddField(Dat_Inic_Para);
            AddField(Dat_Fim_Para);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            var desIfPeriodo = _desIfStore.DesIfPeriodo;

            Estabelecimento estabelecimento = _desIfStore.Estabelecimento;

            Entidade entidade = DBGaldeZa.GetByKey<Entidade>(desIfPeriodo.EntidadeId);

            // The counter is incremented before use, so the dependency line follows the last line
            // already written.
            _desIfStore.NumeroDaLinha++;
            numeroLinha.Value = _desIfStore.NumeroDaLinha;

            Cod_Depe.Value = estabelecimento.IM;

            // Only an exact empty string gives 2; any other value, null included, gives 1.
            Indr_Insc_Munl.Value = estabelecimento.IM == string.Empty ? 2 : 1;

            // Defaults to the last six digits of CNPJ_Rep_Rclh when that value is not empty, and
            // otherwise to those of the establishment CNPJ. The own-accounting branch below can
            // override it.
            CNPJ_Proprio.Value = desIfPeriodo.CNPJ_Rep_Rclh != string.Empty ? desIfPeriodo.CNPJ_Rep_Rclh.NoSimbols().GetLast(6) : estabelecimento.Cnpj.NoSimbols().GetLast(6);
            Tipo_Depe.Value = desIfPeriodo.Tipo_Depe;

            Endr_Depe.Value = estabelecimento.Endereco;

            // Filled only in the monthly ISSQN module. Own accounting later replaces it with the
            // establishment's digits in any module.
            CNPJ_Unif.Value = CNPJ_Unif.Value =
                desIfPeriodo.ModuloDaDeclaracaoEnum == DesIfModulodaDeclaracaoEnum.ApuracaoMensaldoISSQN
                    ? desIfPeriodo.CNPJ_Rep_Rclh.NoSimbols().GetLast(6)
                    : string.Empty;

            // Unlike record 0000, this column is alphanumeric, so the IBGE code does not pass
            // through NumericoDesIf's zero padding.
            Cod_Munc.Value = entidade.Municipio.GetCounty(entidade.CompanyDb).IbgeCode;

            // 1 marks own accounting and 2 its absence.
            Ctbl_Propria.Value = desIfPeriodo.ContabilidadePropria ? 1 : 2;

            // Must run after the defaults above so the establishment CNPJ wins for both fields.
            // For example, a CNPJ whose digits end in 123456 sets both fields to 123456.
            if (desIfPeriodo.ContabilidadePropria)
            {
                CNPJ_Proprio.Value = estabelecimento.Cnpj.NoSimbols().GetLast(6);
                CNPJ_Unif.Value = estabelecimento.Cnpj.NoSimbols().GetLast(6);
            }

            // DateTime.MinValue marks an unset date. Null then makes the field empty, and because
            // these date fields are mandatory by default, NumericoDataDesIf logs a warning for
            // each one.
            if (desIfPeriodo.DataInicioBacen == System.DateTime.MinValue)
            {
                Dat_Inic_Para.Value = null;
            }
            else
            {
                Dat_Inic_Para.Value = desIfPeriodo.DataInicioBacen;
            }

            if (desIfPeriodo.DataFimBacen == System.DateTime.MinValue)
            {
                Dat_Fim_Para.Value = null;
            }
            else
            {
                Dat_Fim_Para.Value = desIfPeriodo.DataFimBacen;
            }

            AppendLine(stringBuilder);
        }

        /// <summary>
        /// The movement list is ignored, and the line comes only from the store.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<DesIfPeriodo> movimentos)
        {
            Append(stringBuilder);
        }
    }
}
