using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.PisCofins.Bloco1
{
    /// <summary>
    /// One 1050 line is written per establishment with a nonzero amount to collect, and only when
    /// the Cosit13 setting is on. The field objects are shared across lines, so each pass must set
    /// every value before AppendLine.
    /// </summary>
    public class Registro1050 : Registro
    {
        private readonly IContribStore _storeContrib;

        private readonly NumericoData _DT_REF = new NumericoData
        (
            name: "DT_REF",
            isMandatory: false
        );

        private readonly NumericoCodigoIdentificacao _IND_AJ_BC = new NumericoCodigoIdentificacao
        (
            name: "IND_NAIND_AJ_BCT_ACAO",
            length: 2,
            isMandatory: true
        );

        private readonly Alpha _CNPJ = new Alpha
        (
            name: "CNPJ",
            length: 20,
            isMandatory: false,
            isFixed: true
        );

        private readonly Numerico _VL_AJ_TOT = new Numerico
        (
            name: "VL_AJ_TOT",
            length: 19,
            isMandatory: false,
            isFixed: false,
            scale: 2
        );

        private readonly Numerico _VL_AJ_CST01 = new Numerico
        (
            name: "VL_AJ_CST01",
            length: 19,
            isMandatory: false,
            isFixed: false,
            scale: 2
        );

        private readonly Numerico _VL_AJ_CST02 = new Numerico
        (
            name: "VL_AJ_CST02",
            length: 19,
            isMandatory: false,
            isFixed: false,
            scale: 2
        );

        private readonly Numerico _VL_AJ_CST03 = new Numerico
        (
            name: "VL_AJ_CST03",
            length: 19,
            isMandatory: false,
            isFixed: false,
            scale: 2
        );
        private readonly Numerico _VL_AJ_CST04 = new Numerico
        (
            name: "VL_AJ_CST04",
            length: 19,
            isMandatory: false,
            isFixed: false,
            scale: 2
        );

        private readonly Numerico _VL_AJ_CST05 = new Numerico
        (
            name: "VL_AJ_CST05",
            length: 19,
            isMandatory: false,
            isFixed: false,
            scale: 2
        );

        private readonly Numerico _VL_AJ_CST06 = new Numerico
        (
            name: "VL_AJ_CST06",
            length: 19,
            isMandatory: false,
            isFixed: false,
            scale: 2
        );

        private readonly Numerico _VL_AJ_CST07 = new Numerico
        (
            name: "VL_AJ_CST07",
            length: 19,
            isMandatory: false,
            isFixed: false,
            scale: 2
        );

        private readonly Numerico _VL_AJ_CST08 = new Numerico
        (
            name: "VL_AJ_CST08",
            length: 19,
            isMandatory: false,
            isFixed: false,
            scale: 2
        );

        private readonly Numerico _VL_AJ_CST09 = new Numerico
        (
            name: "VL_AJ_CST09",
            length: 19,
            isMandatory: false,
            isFixed: false,
            scale: 2
        );

        private readonly Numerico _VL_AJ_CST49 = new Numerico
        (
            name: "VL_AJ_CST49",
            length: 19,
            isMandatory: false,
            isFixed: false,
            scale: 2
        );

        private readonly Numerico _VL_AJ_CST99 = new Numerico
        (
            name: "VL_AJ_CST99",
            length: 19,
            isMandatory: false,
            isFixed: false,
            scale: 2
        );

        private readonly Alpha _IND_APROP = new Alpha
        (
            name: "IND_APROP",
            length: 2,
            isMandatory: false,
            isFixed: true
        );

        private readonly Alpha _NUM_REC = new Alpha
        (
            name: "NUM_REC",
            length: 80,
            isMandatory: false,
            isFixed: true
        );

        private readonly Alpha _INFO_COMPL = new Alpha
        (
            name: " INFO_COMPL",
            length: 80,
            isMandatory: false,
            isFixed: true
        );

        /// <summary>
        /// Fields are registered here, so the line layout is fixed before any Append call.
        /// </summary>
        public Registro1050(IContribStore storeContrib) : base(registroTipo: "1050")
        {
            _storeContrib = storeContrib;
            AddiFields();
        }

        private void AddiFields()
        {
            // Informa a data de referência deste ajuste.
            AddField<NumericoData>(_DT_REF);

            //Informa o código da aplicação do ajuste: ACJ, ACP e AMN
            AddField<NumericoCodigoIdentificacao>(_IND_AJ_BC);


            // Informa o CNPJ de utilização do crédito, dos contribuintes SCE pertença ao mesmo grupo econômico obrigados ao Bloco F.
            AddField<Alpha>(_CNPJ);

            // Informa o valor total dos ajustes a acréscimo da Base de Cálculo de PIS/PASEP e do PIS/PASEP
            // decorrente da apuração da Base de Cálculo de PIS/PASEP efetuada em desacordo com a legislação tributária.
            AddField<Numerico>(_VL_AJ_TOT);

            // Informa o valor total a acréscimo do PIS/PASEP decorrente de apuração da Base de Cálculo em alíquota normal - cumulativa.
            AddField<Numerico>(_VL_AJ_CST01);

            // Informa o valor total a acréscimo do PIS/PASEP decorrente de apuração da Base de Cálculo em alíquota diferenciada.
            AddField<Numerico>(_VL_AJ_CST02);

            // Informa o valor total a acréscimo do PIS/PASEP decorrente de apuração da Base de Cálculo em quantidade de produto vendido.
            AddField<Numerico>(_VL_AJ_CST03);

            // Informa o valor total a acréscimo do PIS/PASEP decorrente de apuração da Base de Cálculo de PIS/PASEP em alíquota normal.
            AddField<Numerico>(_VL_AJ_CST04);

            // Informa o valor total a acréscimo do PIS/PASEP decorrente de apuração da Base de Cálculo de PIS/PASEP em alíquota diferenciada.
            AddField<Numerico>(_VL_AJ_CST05);

            // Informa o valor total a acréscimo do PIS/PASEP decorrente de apuração da Base de Cálculo de PIS/PASEP alíquota por uniddae de produto.
            AddField<Numerico>(_VL_AJ_CST06);

            // Informa o valor total a acréscimo do PIS/PASEP decorrente de dedução específicas de PIS/PASEP.
            AddField<Numerico>(_VL_AJ_CST07);

            // Informa o valor total a acréscimo do PIS/PASEP decorrente de  compensação de PIS/PASEP.
            AddField<Numerico>(_VL_AJ_CST08);

            // Informa o valor total a acréscimo do PIS/PASEP referente ao saldo a recolher de períodos anteriores.
            AddField<Numerico>(_VL_AJ_CST09);

            // Informa o valor total dos outros ajustes a acréscimo do PIS/PASEP.
            AddField<Numerico>(_VL_AJ_CST49);

            // Informa o valor total de ajustes a recolher de pis/pasep decorrente de processos judiciais.
            AddField<Numerico>(_VL_AJ_CST99);

            // 1.5. IND_APROP Indicador das Operações Extemporâneas
            // 0 - A crédito
            // 1 - A débito
            AddField<Alpha>(_IND_APROP);

            //2.6 NUM_REC - Informar de qual multa se refere, caso multa acordo comercial informar o número do processo.
            AddField<Alpha>(_NUM_REC);

            // 2.7 INFO_COMPL- Descrição detalhada dos Debitos de PIS decorrente de Processo Judicial.
            AddField<Alpha>(_INFO_COMPL);

        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // With Cosit13 off, the loop still walks every establishment but writes nothing. The
            // setting is read on each pass and gives the same result for all of them.
            foreach (var estabelecimento in _storeContrib.Estabelecimentos)
            {
                if (!_storeContrib.PisCofinsSetting.Cosit13)
                {
                    continue;
                }
                // Materialised once because it is read twice: once to pick the state summary and
                // once for the total.
                var resumosApuracao = _storeContrib.ResumoApuracaoIcms
                                      .Where(c => c.Entidade == estabelecimento.Codigo)
                                      .ToList();
                // Only the first summary whose UF matches the establishment's UF is used, and any
                // further matches are ignored. The result is null when none matches.
                var resumorApuracaoIcmsEstado = resumosApuracao.Where(c => c.UF == estabelecimento.UF).FirstOrDefault();
                // The detail lookup needs both the period of that state summary and the same UF.
                // With no state summary there is no detail, and NUM_REC ends up empty.
                var resumoApuracaoIcmsEstadoDetalhe = resumorApuracaoIcmsEstado is null ? null :
                                                 _storeContrib.ResumoApuracaoIcmsDetalhe
                                                .Where(c => c.PeriodoApuracaoId == resumorApuracaoIcmsEstado.PeriodoApuracao
                                                         && c.UF == estabelecimento.UF)
                                                .FirstOrDefault();

                // Every line gets the same date, the end of the period held by the store.
                _DT_REF.Value = _storeContrib.DataFinal;

                // 1.2. CNPJ: Número de inscrição da pessoa jurídica no CNPJ.
                _IND_AJ_BC.Value = "21";
                // The CNPJ is taken per establishment and passed through NoSimbols before output.
                _CNPJ.Value = estabelecimento.Cnpj.NoSimbols();

                // Sums every summary of the establishment, whatever its UF. Example: 100.00 in the
                // establishment's UF plus 50.00 in another gives 150.00 for both VL_AJ_TOT and
                // VL_AJ_CST01.
                var vlPud = resumosApuracao.Sum(c => c.ValorImpostoRecolher);

                //1.5. VL_AJ_TOT - Informa o valor total dos ajustes a acréscimo da Base de Cálculo de Pasep e do Pasep
                // decorrente da apuração da Base de Cálculo de Pasep efet1uada em desacordo com a legislação tributária.
                _VL_AJ_TOT.Value = vlPud;
                // 1.6. VL_AJ_CSTxx - Informar o valor total dos ajustes dos CST.
                _VL_AJ_CST01.Value = vlPud;

                //Não deverá existir nos registros Valor zerado
                if (vlPud == 0)
                {
                    // A zero total writes no line for this establishment. Values already set here
                    // are overwritten on the next pass.
                    continue;
                }
                // The remaining CST columns are written as zero, because the whole amount sits in
                // VL_AJ_TOT and VL_AJ_CST01.
                _VL_AJ_CST02.Value = 0;
                _VL_AJ_CST03.Value = 0;
                _VL_AJ_CST04.Value = 0;
                _VL_AJ_CST05.Value = 0;
                _VL_AJ_CST06.Value = 0;
                _VL_AJ_CST07.Value = 0;
                _VL_AJ_CST08.Value = 0;
                _VL_AJ_CST09.Value = 0;
                _VL_AJ_CST49.Value = 0;
                _VL_AJ_CST99.Value = 0;

                // 1.5. IND_APROP Indicador das Operações Extemporâneas
                // 0 - A crédito
                // 1 - A débito
                _IND_APROP.Value = "01";

                //2.6 NUM_REC - Informar de qual multa se refere, caso multa acordo comercial informar o número do processo.
                //2.6.1 Para multa com numero do processo corresponder a numeração do item 1.2.3.5 da SEFAZ
                //2.6.2 Informar o número do e-mail, da data ou do seqüencial no caso de recibo de entrega de EFD Fiscal.
                _NUM_REC.Value = resumoApuracaoIcmsEstadoDetalhe != null ? resumoApuracaoIcmsEstadoDetalhe.ReciboEntregaFDFiscal : string.Empty;

                // 2.7 INFO_COMPL- Descrição detalhada dos Debitos de Pis decorrente de Processo Judicial.
                _INFO_COMPL.Value = "Recibo de Entrega de entrega do EFD-Fiscal";

                // Writes the values the fields currently hold as one 1050 line.
                AppendLine(stringBuilder);
            }
        }
    }
}
