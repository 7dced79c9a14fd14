/*
 * Defines the Bloco 1 register classes 1610, 1620, 1700, 1800 and 1809 of an EFD-Contribuições
 * file, each built on the shared Registro base. Every class passes its register code to the base
 * constructor and then hands its field objects to AddField in a fixed sequence. Registers 1700 and
 * 1800 read their rows from an IContribStore given at construction. Their Append walks the store's
 * collection, copies each row into the same field instances and calls AppendLine once per row.
 * Because the field objects are reused, each row's values overwrite the previous row's, so all
 * assignments must finish before AppendLine runs.
 */
using GaldeZa.DI.PisCofins;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.EFDContribuicoes.Bloco1
{
    /// <summary>
    /// Register 1610 holds ten fields, from CNPJ through DESC_COMPL, which the constructor
    /// registers through AddiFields.
    /// </summary>
    public class Registro1610 : Registro
    {

        /// <summary>
        /// Each field is created with the instance and, being readonly, stays the same object that
        /// AddiFields registers with the base.
        /// </summary>
        private readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ", 14, true);
        private readonly Numerico _situacaoTributCofins = new Numerico("CST_COFINS", 2, true, false, 0);
        private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 60, false, false, null);
        private readonly NumericoData _dataOperacao = new NumericoData("DT_OPER", true);
        private readonly Numerico _valorOperacao = new Numerico("VL_OPER", 19, true, false, 2);
        private readonly Numerico _baseCofins = new Numerico("VL_BC_COFINS", 19, false, false, 3);
        private readonly Numerico _aliqCofins = new Numerico("ALIQ_COFINS", 8, false, false, 4);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, false, false, 2);
        private readonly Alpha _codigoContaAnalitica = new Alpha("COD_CTA", 60, false, false, null);
        private readonly Alpha _descricaoCompl = new Alpha("DESC_COMPL", 255, false, false, null);

        public Registro1610() : base("1610")
        {
            AddiFields();
        }

        /// <summary>
        /// The AddField calls follow the field declaration order; keep the two in step when a field
        /// is added or moved.
        /// </summary>
        private void AddiFields()
        {
            AddField(_cnpj);
            AddField(_situacaoTributCofins);
            AddField(_codigoParticipante);
            AddField(_dataOperacao);
            AddField(_valorOperacao);
            AddField(_baseCofins);
            AddField(_aliqCofins);
            AddField(_valorCofins);
            AddField(_codigoContaAnalitica);
            AddField(_descricaoCompl);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }

    /// <summary>
    /// Register 1620 declares four numeric fields: period, credit origin, credit code and credit
    /// value, registered in that sequence.
    /// </summary>
    public class Registro1620 : Registro
    {
        private readonly Numerico _periodoApurCredito = new Numerico("PER_APU_CRED", 6, true, false, 0);
        private readonly Numerico _indOrigemCredito = new Numerico("ORIG_CRED", 2, true, false, 0);
        private readonly Numerico _codTipoCredito = new Numerico("COD_CRED", 3, true, false, 0);
        private readonly Numerico _valorCreditoADescontar = new Numerico("VL_CRED", 19, true, false, 2);

        public Registro1620() : base("1620")
        {
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_periodoApurCredito);
            AddField(_indOrigemCredito);
            AddField(_codTipoCredito);
            AddField(_valorCreditoADescontar);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }

    /// <summary>
    /// Register 1700 writes one line for each entry in the store's PisCofins1700Records.
    /// </summary>
    public class Registro1700 : Registro
    {
        /// <summary>
        /// The store supplied by the caller is read only inside Append, not in the constructor, so
        /// its collection must be filled before Append runs.
        /// </summary>
        private readonly IContribStore _storeContrib;
        private readonly NumericoCodigoIdentificacao _indNaturezaRetencao = new NumericoCodigoIdentificacao("IND_NAT_RET", 2, true);
        private readonly NumericoPeriodo _periodoRecebimentoERetencao = new NumericoPeriodo("PR_REC_RET", true);
        private readonly Numerico _valorRetencao = new Numerico("VL_RET_APU", 19, true, false, 2);
        private readonly Numerico _valorRetencaoDeduzida = new Numerico("VL_RET_DED", 19, true, false, 2);
        private readonly Numerico _valorRetencaoUtilizadaPedidoRestit = new Numerico("VL_RET_PER", 19, true, false, 2);
        private readonly Numerico _valorRetencaoUtilizadaDeclaracaoComp = new Numerico("VL_RET_DCOMP", 19, true, false, 2);
        private readonly Numerico _valorSaldoRetencao = new Numerico("SLD_RET", 19, true, false, 2);

        public Registro1700(IContribStore storeContrib) : base("1700")
        {
            _storeContrib = storeContrib;
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_indNaturezaRetencao);
            AddField(_periodoRecebimentoERetencao);
            AddField(_valorRetencao);
            AddField(_valorRetencaoDeduzida);
            AddField(_valorRetencaoUtilizadaPedidoRestit);
            AddField(_valorRetencaoUtilizadaDeclaracaoComp);
            AddField(_valorSaldoRetencao);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // An empty collection produces no lines. Each iteration assigns all seven field
            // values, so no value from an earlier row is carried into the next.
            foreach (PisCofins1700 pisCofins1700Records in _storeContrib.PisCofins1700Records)
            {
                _indNaturezaRetencao.Value = pisCofins1700Records.NaturezaRetencaoFonteEnum;
                _periodoRecebimentoERetencao.Value = pisCofins1700Records.Periodo;
                _valorRetencao.Value = pisCofins1700Records.ValorTotalRetencao;
                _valorRetencaoDeduzida.Value = pisCofins1700Records.ValorRetencaoDeduzida;
                _valorRetencaoUtilizadaPedidoRestit.Value = pisCofins1700Records.ValorRetencaoUtilizadaRestituicao;
                _valorRetencaoUtilizadaDeclaracaoComp.Value = pisCofins1700Records.ValorRetencaoDeclaracaoCompensacao;
                _valorSaldoRetencao.Value = pisCofins1700Records.SaldoRetencao;

                // Emits one line from the values just assigned; it must follow all seven
                // assignments, or the line would mix this row with the previous one.
                AppendLine(stringBuilder);
            }

        }

    }

    /// <summary>
    /// Register 1800 follows the same pattern as 1700, but it reads the store's Registros1800
    /// collection and shortens the revenue code before writing.
    /// </summary>
    public class Registro1800 : Registro
    {
        private readonly IContribStore _storeContrib;
        private readonly Alpha _incorporacaoImobiliaria = new Alpha("INC_IMOB", 90, false, true, null);
        private readonly Numerico _receitasRecebidoVendas = new Numerico("REC_RECEB_RET", 19, true, false, 2);
        private readonly Numerico _receitasFinanSubmetidasRET = new Numerico("REC_FIN_RET", 19, false, false, 2);
        private readonly Numerico _baseRecolhimentoUnif = new Numerico("BC_RET", 19, true, false, 2);
        private readonly Numerico _aliquotaRecolhimentoUnif = new Numerico("ALIQ_RET", 6, true, false, 2);
        private readonly Numerico _valorRecolhimentoUnif = new Numerico("VL_REC_UNI", 19, true, false, 2);
        private readonly NumericoData _dataRecolhimentoUnif = new NumericoData("VL_REC_UNI", false);
        private readonly Alpha _codigoReceita = new Alpha("COD_REC", 4, false, false, null);

        public Registro1800(IContribStore contribStore) : base("1800")
        {
            _storeContrib = contribStore;
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_incorporacaoImobiliaria);
            AddField(_receitasRecebidoVendas);
            AddField(_receitasFinanSubmetidasRET);
            AddField(_baseRecolhimentoUnif);
            AddField(_aliquotaRecolhimentoUnif);
            AddField(_valorRecolhimentoUnif);
            AddField(_dataRecolhimentoUnif);
            AddField(_codigoReceita);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // As with 1700, an empty Registros1800 collection writes nothing, and every field is
            // reassigned on each pass.
            foreach (PisCofins1800 registros1800 in _storeContrib.Registros1800)
            {
                _incorporacaoImobiliaria.Value = registros1800.IncorporacaoImobiliaria;
                _receitasRecebidoVendas.Value = registros1800.ReceitaVendasUnidadesImobiliarias;
                _receitasFinanSubmetidasRET.Value = registros1800.ReceitasFinanceirasVariacoesMonetarias;
                _baseRecolhimentoUnif.Value = registros1800.BaseCalculoRecolhimento;
                _aliquotaRecolhimentoUnif.Value = registros1800.AliquotaRecolhimento;
                _valorRecolhimentoUnif.Value = registros1800.ValorRecolhimento;
                _dataRecolhimentoUnif.Value = registros1800.DataRecolhimento;
                // COD_REC is declared with length 4, so longer codes are cut to their first four
                // characters: "123456" becomes "1234", while "12" is kept whole. CodigoReceita
                // must not be null, because its Length is read with no check before it.
                var codReceita = registros1800.CodigoReceita.Length < 4
                    ? registros1800.CodigoReceita
                    : registros1800.CodigoReceita.Substring(0, 4);

                _codigoReceita.Value = codReceita;

                // One line per PisCofins1800 row, written only after all eight fields, including
                // the shortened code, are set.
                AppendLine(stringBuilder);
            }

        }
    }

    /// <summary>
    /// Register 1809 also implements IRegistroEstabelecimento, which brings the extra overload that
    /// takes an Estabelecimento.
    /// </summary>
    public class Registro1809 : Registro, IRegistroEstabelecimento
    {
        private readonly Alpha _identificacaoProcesso = new Alpha("NUM_PROC", 20, false, true, null);
        private readonly Alpha _indicadorOrigemProcesso = new Alpha("IND_PROC", 1, false, true, null);



        public Registro1809() : base("1809")
        {
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_identificacaoProcesso);
            AddField(_indicadorOrigemProcesso);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            // Because only the builder is passed, the compiler binds this call to the params
            // override above and passes an empty chaveRegistroSuperior array. The two-argument
            // overload cannot match a single argument, so the call does not recurse.
            Append(stringBuilder);
        }
    }
}
