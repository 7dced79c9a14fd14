/*
 * Builds the DES-IF header record 0000 and then writes each movement record passed to its
 * constructor. The constructor registers the fields, fixes the record code and line number 1, and
 * hands the movement list to the base record. Append later fills the remaining fields from the
 * store's current DesIfPeriodo, emits the header line and calls Append on each movement in list
 * order. Several fields are filled only for the monthly ISSQN module and left empty otherwise, and
 * the institution type code comes from a fixed lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obberel.DI.B1.Helpers;
using GaldeZa.DI.B1.ObjetosSAP;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.TabelasTemporarias;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.DES_IF.Layout.Registos
{
    public class Registro0000_Identificacao_da_Declaracao : RegistroDesIf
    {
        /// <summary>
        /// Supplies the period being declared. It is read only in Append, so the store must hold a
        /// period by the time the file is written.
        /// </summary>
        private readonly IDesIfStore _desIfStore;
        /// <summary>
        /// Records written after the header, in list order. Each must also implement
        /// IRegistroDesIf, because Append casts every entry to it.
        /// </summary>
        private readonly List<IRegistroMovimentoDesIf> _movimentoDesIf;
        public List<Municipio> Municipios { get; set; }
        #region Declaração dos campos
        private readonly Alpha numeroLinha = new Alpha("Número sequencial que identifica a linha do arquivo", 8);
        private readonly Alpha reg = new Alpha("Texto fixo contendo 0000", 4);
        private readonly Alpha CNPJ = new Alpha("Identificação da Instituição composta dos 8 primeiros algarismos do CNPJ", 8);
        private readonly Alpha razaoSocial = new Alpha("Razão Social da Instituição", 100);
        private readonly Alpha Tipo_Inti = new Alpha("Identifica o tipo de Instituição a qual se refere esta declaração, conforme Tabela de Títulos", 1);
        /// <summary>
        /// Numeric type, so the IBGE code is padded on the left with zeros to seven digits.
        /// </summary>
        private readonly NumericoDesIf Cod_Munc = new NumericoDesIf("Código do município onde será entregue a declaração (Tabela de Municípios do IBGE)", 7);
        private readonly NumericoMesAnoDesIf Ano_Mes_Inic_Cmpe = new NumericoMesAnoDesIf("Ano e mês de início competência da declaração. Formato: aaaamm");
        private readonly NumericoMesAnoDesIf Ano_Mes_Fim_Cmpe = new NumericoMesAnoDesIf("Ano e mês de fim da competência da declaração. Formato: aaaamm");
        private readonly NumericoDesIf Modu_Decl = new NumericoDesIf("Módulo da declaração", 1);
        private readonly NumericoDesIf Tipo_Decl = new NumericoDesIf("Identificação do tipo da declaração", 1);
        private readonly Alpha Prtc_Decl_Ante = new Alpha("Protocolo da declaração a ser retificada", 30);
        private readonly Alpha Tipo_Cnso = new Alpha("Indica o tipo da consolidação para fins de apuração do imposto mensal a recolher", 1);
        private readonly Alpha CNPJ_Resp_Rclh = new Alpha("Dependência com responsabilidade pelo recolhimento do ISSQN", 6);
        private readonly Alpha Idn_Versao = new Alpha("Identificador da versão da DES-IF", 10);
        private readonly Alpha Tipo_Arred = new Alpha("Tipo do arredondamento de cálculo dos valores", 1);

        #endregion

        public Registro0000_Identificacao_da_Declaracao(IDesIfStore DesIfStore, List<IRegistroMovimentoDesIf> movimentoDesIf)
        {
            _desIfStore = DesIfStore;
            _movimentoDesIf = movimentoDesIf;
            AddFields();
            reg.Value = "0000";
            numeroLinha.Value = 1;
            AddRecords(movimentoDesIf.ToList<IRegistroDesIf>());
        }

        /// <summary>
        /// Fields are registered in the same sequence as the declarations above, so keep both in
        /// layout order when inserting a field.
        /// </summary>
        private void AddFields()
        {
            AddField(numeroLinha);
            AddField(reg);
            AddField(CNPJ);
            AddField(razaoSocial);
            AddField(Tipo_Inti);
            AddField(Cod_Munc);
            AddField(Ano_Mes_Inic_Cmpe);
            AddField(Ano_Mes_Fim_Cmpe);
            AddField(Modu_Decl);
            AddField(Tipo_Decl);
            AddField(Prtc_Decl_Ante);
            AddField(Tipo_Cnso);
            AddField(CNPJ_Resp_Rclh);
            AddField(Idn_Versao);
            AddField(Tipo_Arred);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            var desIfPeriodo = _desIfStore.DesIfPeriodo;
            var entidade = DBGaldeZa.GetByKey<Entidade>(desIfPeriodo.EntidadeId);
            // A blank version description falls back to 3.1; any other value has its surrounding
            // spaces trimmed.
            string versao = string.IsNullOrEmpty(desIfPeriodo.Idn_VersaoDescricao) ? "3.1" : desIfPeriodo.Idn_VersaoDescricao.Trim();
            // Symbols are stripped before the first eight characters are taken, so a formatted
            // CNPJ yields eight digits.
            CNPJ.Value = (desIfPeriodo.Cnpj.NoSimbols()).SubstringOrEmpty(0, 8);
            razaoSocial.Value = desIfPeriodo.Nome;
            Tipo_Inti.Value = TipoInti(desIfPeriodo.Tipo_Inti);
            // The municipality is resolved through the entity's company database, so an Entidade
            // must exist for EntidadeId.
            Cod_Munc.Value = entidade.Municipio.GetCounty(entidade.CompanyDb).IbgeCode;
            // Only the year and month of the start and end dates reach the file.
            Ano_Mes_Inic_Cmpe.Value = desIfPeriodo.DataInicio;
            Ano_Mes_Fim_Cmpe.Value = desIfPeriodo.DataFim;
            Modu_Decl.Value = desIfPeriodo.ModuloDaDeclaracao;
            Tipo_Decl.Value = desIfPeriodo.TipoDeclaracaoEnum.To<int>();
            // The previous protocol is sent only for a rectifying declaration; any other
            // declaration type leaves it blank.
            Prtc_Decl_Ante.Value = desIfPeriodo.TipoDeclaracaoEnum == DesIfTipoDeclaracaoEnum.Retificadora ? desIfPeriodo.Prtc_Decl_Ante : string.Empty;
            // This field, CNPJ_Resp_Rclh and Tipo_Arred are filled only in the monthly ISSQN
            // module, and are empty for any other module.
            Tipo_Cnso.Value = desIfPeriodo.ModuloDaDeclaracaoEnum == DesIfModulodaDeclaracaoEnum.ApuracaoMensaldoISSQN
                ? desIfPeriodo.Tipo_Cnso.To<string>()
                : string.Empty;
            // Takes the last six digits of the CNPJ after its symbols are stripped.
            CNPJ_Resp_Rclh.Value =
                desIfPeriodo.ModuloDaDeclaracaoEnum == DesIfModulodaDeclaracaoEnum.ApuracaoMensaldoISSQN
                    ? desIfPeriodo.Cnpj.NoSimbols().GetLast(6)
                    : string.Empty;
            Idn_Versao.Value = versao;
            Tipo_Arred.Value = desIfPeriodo.ModuloDaDeclaracaoEnum == DesIfModulodaDeclaracaoEnum.ApuracaoMensaldoISSQN
                ? desIfPeriodo.Tipo_Arred.To<string>()
                : string.Empty;
            // The header line is emitted before any movement, so record 0000 precedes them in the
            // output.
            AppendLine(stringBuilder);

            // The movement records shown here advance the store's shared line counter as they
            // write, so the order of this list decides their line numbers.
            foreach (var movimentoDesIf in _movimentoDesIf)
            {
                ((IRegistroDesIf)movimentoDesIf).Append(stringBuilder);
            }
        }


        /// <summary>
        /// Maps the stored institution type number to its one-letter code. A number with no case,
        /// like CF, yields A.
        /// </summary>
        private string TipoInti(int v)
        {
            switch (v)
            {
                default:
                    return "A";

                case (int)DesIfTipoIntituicao.Comercial:
                    return "U";
                case (int)DesIfTipoIntituicao.Multiplo:
                    return "B";
                case (int)DesIfTipoIntituicao.Investimento:
                    return "D";
                case (int)DesIfTipoIntituicao.SCC:
                    return "K";
                case (int)DesIfTipoIntituicao.SCD:
                    return "I";
                case (int)DesIfTipoIntituicao.SCI:
                    return "F";
                case (int)DesIfTipoIntituicao.CH:
                    return "J";
                case (int)DesIfTipoIntituicao.CF:
                    return "A";
                case (int)DesIfTipoIntituicao.SCFH:
                    return "C";
                case (int)DesIfTipoIntituicao.Credito:
                    return "T";
                case (int)DesIfTipoIntituicao.CFm:
                    return "S";
                case (int)DesIfTipoIntituicao.SCM:
                    return "W";
                case (int)DesIfTipoIntituicao.SCMH:
                    return "E";
                case (int)DesIfTipoIntituicao.SCHElevado:
                    return "R";
                case (int)DesIfTipoIntituicao.SCHL:
                    return "L";
                case (int)DesIfTipoIntituicao.CeI:
                    return "M";
                case (int)DesIfTipoIntituicao.SCHE:
                    return "N";
                case (int)DesIfTipoIntituicao.SCHT:
                    return "H";
                case (int)DesIfTipoIntituicao.SCisoladas:
                    return "Z";
                case (int)DesIfTipoIntituicao.SCnisoladas:
                    return "Y";
            }
        }
    }
}
