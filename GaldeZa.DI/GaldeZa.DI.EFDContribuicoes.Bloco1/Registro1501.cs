/*
 * Declares the layout of register "1501": twenty-one field objects covering participant, item,
 * document, operation and COFINS values, registered with the Registro base in a fixed sequence.
 * The constructor sends the code "1501" to the base and then calls AddiFields, which adds each
 * field once, in declaration order, so COD_PART is passed first and CNPJ last.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.Bloco1
{
    public class Registro1501 : Registro
    {
        private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 60);
        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60);
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2);
        private readonly Alpha _serie = new Alpha("SER", 4);
        private readonly Alpha _subSerie = new Alpha("SUB_SER", 3);
        /// <summary>
        /// NUM_DOC and CFOP are Numerico rather than Alpha fields, built with a trailing 0 argument
        /// like the CST field; COD_MOD, SER and SUB_SER stay Alpha.
        /// </summary>
        private readonly Numerico _numeroDocumento = new Numerico("NUM_DOC", 9, false, false, 0);
        private readonly NumericoData _dataOperacao = new NumericoData("DT_OPER", true);
        private readonly Alpha _chaveNfe = new Alpha("CHV_NFE", 44);
        private readonly Numerico _valorOperacao = new Numerico("VL_OPER", 19, true);
        private readonly Numerico _cfop = new Numerico("CFOP", 4, true, false, 0);
        private readonly Alpha _baseCalculoCredito = new Alpha("NAT_BC_CRED", 2);
        private readonly Alpha _indicadorOrigemCredito = new Alpha("IND_ORIG_CRED", 1);
        private readonly Numerico _situacaoTributCofins = new Numerico("CST_COFINS", 2, true, false, 0);
        /// <summary>
        /// VL_BC_COFINS and ALIQ_COFINS take trailing arguments 3 and 4, unlike VL_COFINS, which is
        /// built with only its name and width 19.
        /// </summary>
        private readonly Numerico _baseCofins = new Numerico("VL_BC_COFINS", 19, false, false, 3);
        private readonly Numerico _aliqCofins = new Numerico("ALIQ_COFINS", 8, false, false, 4);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19);
        private readonly Alpha _codigoContaAnalitica = new Alpha("COD_CTA", 60);
        private readonly Alpha _codigoCentroCustos = new Alpha("COD_CCUS", 60);
        private readonly Alpha _descricaoCompl = new Alpha("DESC_COMPL", 255);
        /// <summary>
        /// PER_ESCRIT is a NumericoData built with only its name, while DT_OPER also passes true.
        /// </summary>
        private readonly NumericoData _peridoEscrituracao = new NumericoData("PER_ESCRIT");
        private readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ", 14, true);

        public Registro1501() : base("1501")
        {
            AddiFields();
        }
        /// <summary>
        /// Twenty-one AddField calls, one per field; the last two, PER_ESCRIT then CNPJ, match the
        /// end of the declarations.
        /// </summary>
        private void AddiFields()
        {
            AddField(_codigoParticipante);
            AddField(_codigoItem);
            AddField(_codigoModelo);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_numeroDocumento);
            AddField(_dataOperacao);
            AddField(_chaveNfe);
            AddField(_valorOperacao);
            AddField(_cfop);
            AddField(_baseCalculoCredito);
            AddField(_indicadorOrigemCredito);
            AddField(_situacaoTributCofins);
            AddField(_baseCofins);
            AddField(_aliqCofins);
            AddField(_valorCofins);
            AddField(_codigoContaAnalitica);
            AddField(_codigoCentroCustos);
            AddField(_descricaoCompl);
            AddField(_peridoEscrituracao);
            AddField(_cnpj);

        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }
}
