/*
 * Writes the company identification record of type "01" as a single line with no child records.
 * The constructor registers the ten fields and fixes the constants "00" and "N". Each Append call
 * reads the shared ParametroDmaBa settings and the Estabelecimento. It turns the declaration flags
 * into "S" or "N", copies the balance closing date, cleans the company name, maps the municipality
 * code through DmaHelper and cuts the CNAE to the field's width.
 */
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.DmaBA.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using TaxOne.Tipos;

namespace GaldeZa.DI.DmaBA
{
    public class Tipo01_Itentificacao_Da_Empresa : RegistroDmaBaWithDefaults
    {
        private readonly AlphaDmaBa _declaracaoRetificacao = new AlphaDmaBa("DECLARACAO_RETIFICADA", 1);
        private readonly AlphaDmaBa _declaracaoMotivoBaixaEmpresa = new AlphaDmaBa("DECLARACAO_BAIXA_EMP", 1);

        private readonly AlphaDmaBa _informacoesContribuinte = new AlphaDmaBa("INF_CONTRIBUINTE", 1);

        private readonly AlphaDmaBa _declaracaoMotivoMudancaCondicaoEmpresa = new AlphaDmaBa("DECL_MOTIVO_MUDANCA_CONDICAO", 1);

        private readonly NumericoDataDmaBa _dataEncerramentoBalanco = new NumericoDataDmaBa("DATA_ENCERRAMENTO_BALANCO", true, "ddMMyyyy");

        private readonly AlphaDmaBa _razaoSocial = new AlphaDmaBa("RAZAO_SOCIAL", 50);
        private readonly NumericoCodigoIdentificacaoDmaBa _codigoMunicipio = new NumericoCodigoIdentificacaoDmaBa("COD_MUNICIPIO", 5, true);
        private readonly NumericoCodigoIdentificacaoDmaBa _codigoAtividadeEconomica = new NumericoCodigoIdentificacaoDmaBa("COD_ATIV_ECONOMICA", 7, true);
        private readonly AlphaDmaBa _valorFixo = new AlphaDmaBa("VALOR_FIXO", 2);
        private readonly AlphaDmaBa _consolidada = new AlphaDmaBa("CONSOLIDADA", 1);


        public Tipo01_Itentificacao_Da_Empresa() : base("01")
        {
            AddFieldS();
            SetFields();

        }

        private void AddFieldS()
        {
            this.AddField(_declaracaoRetificacao);
            this.AddField(_declaracaoMotivoBaixaEmpresa);
            this.AddField(_informacoesContribuinte);
            this.AddField(_declaracaoMotivoMudancaCondicaoEmpresa);
            this.AddField(_dataEncerramentoBalanco);
            this.AddField(_razaoSocial);
            this.AddField(_codigoMunicipio);
            this.AddField(_codigoAtividadeEconomica);
            this.AddField(_valorFixo);
            this.AddField(_consolidada);
        }
        private void SetFields()
        {
            _valorFixo.Value = "00";
            _consolidada.Value = "N";

        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var estab = ParametroDmaBa.Estabelecimento;
            // Only the value 1 marks a rectifying declaration; zero or any other number gives "N".
            _declaracaoRetificacao.Value = ParametroDmaBa.Retificadora == 1 ? "S" : "N";
            // This flag and the one two lines below both come from MotivoPreenchimento, so at most
            // one of them can be "S" at a time.
            _declaracaoMotivoBaixaEmpresa.Value = ParametroDmaBa.MotivoPreenchimento == MotivoPreenchimentoDmaEnum.MotivoBaixa ? "S" : "N";
            // The test is inverted relative to its neighbours: only SemObrigacao gives "N", and
            // every other enum value gives "S".
            _informacoesContribuinte.Value = ParametroDmaBa.InformacoesContribuinte == Settings.ObrigacaoPreenchimentoDmaEnum.SemObrigacao ? "N" : "S";
            _declaracaoMotivoMudancaCondicaoEmpresa.Value = ParametroDmaBa.MotivoPreenchimento == MotivoPreenchimentoDmaEnum.MotivoCondicao ? "S" : "N";
            _dataEncerramentoBalanco.Value = ParametroDmaBa.EncerramentoBalanco;
            // Symbols and accents are stripped from the establishment name before it goes into the
            // 50-character field.
            _razaoSocial.Value = estab.Nome.NoSimbols().NoAccents();
            _codigoMunicipio.Value = DmaHelper.GetMuncipioCode(estab.CodigoMunicipio);
            // The CNAE has symbols removed first and is then capped at 7 characters, the width of
            // the field.
            _codigoAtividadeEconomica.Value = estab.CNAEId.NoSimbols().MaxLength(7);


            // Exactly one line is written per call, because this record has no sub-records to
            // append.
            AppendLine(stringBuilder);

        }
    }
}
