/*
 * Defines the object graph that Newtonsoft.Json serializes as a DCTF declaration.
 * DeclaracaoTributaria is the root, holding the apuração month and year, special events, initial
 * data with the person responsible, the debts grouped by tax, and suspensions. Every class is a
 * plain property bag with no behavior, so the names and nesting here shape the JSON produced under
 * whatever serializer settings are in use. Nullable members let a value stay unset instead of
 * taking a default zero or false.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GaldeZa.DI.DCTF.Layout.JSON
{
    public class DeclaracaoTributaria
    {
        public PeriodoApuracao PeriodoApuracao { get; set; }
        public List<EventoEspecial> ListaEventosEspeciais { get; set; }
        public DadosIniciais DadosIniciais { get; set; }
        public Debitos Debitos { get; set; }
        public List<Suspensao> ListaSuspensoes { get; set; }
    }

    public class PeriodoApuracao
    {
        public int MesApuracao { get; set; }
        public int AnoApuracao { get; set; }
    }

    public class DadosIniciais
    {
        public bool SemMovimento { get; set; }
        public int QualificacaoPj { get; set; }
        public int? TributacaoLucro { get; set; }
        public int? VariacoesMonetarias { get; set; }
        public int? RegimePisCofins { get; set; }
        public ResponsavelApuracao ResponsavelApuracao { get; set; }
    }

    public class ResponsavelApuracao
    {
        public string CpfResponsavel { get; set; }
        public Telefone TelResponsavel { get; set; }
        public RegistroCRC RegistroCrc { get; set; }
        public string EmailResponsavel { get; set; }
    }

    public class Telefone
    {
        public string Ddd { get; set; }
        public string NumTelefone { get; set; }
    }

    public class RegistroCRC
    {
        public string UfRegistro { get; set; }
        public string NumRegistro { get; set; }
    }

    public class EventoEspecial
    {
        public int IdEvento { get; set; }
        public int DiaEvento { get; set; }
        public int TipoEvento { get; set; }
    }

    /// <summary>
    /// Groups debts into one Tributo slot per tax. Each slot is independent of the others and may
    /// be left null.
    /// </summary>
    public class Debitos
    {
        public bool? BalancoLucroReal { get; set; }
        public Tributo Irpj { get; set; }
        public Tributo Csll { get; set; }
        public Tributo Irrf { get; set; }
        public Tributo Ipi { get; set; }
        public Tributo Iof { get; set; }
        public Tributo PisPasep { get; set; }
        public Tributo Cofins { get; set; }
        public Tributo ContribuicoesDiversas { get; set; }
        public Tributo Cpss { get; set; }
        public Tributo RetPagamentoUnificado { get; set; }
    }

    /// <summary>
    /// Keeps a tax's ordinary debts apart from debts tied to an event, which carry their own event
    /// id.
    /// </summary>
    public class Tributo
    {
        public List<Debito> ListaDebitos { get; set; }

        public List<DebitoAposEvento> ListaDebitosAposEvento { get; set; }
    }

    public class Debito
    {
        public int IdDebito { get; set; }
        public string CodigoDebito { get; set; }
        public int? PaDebito { get; set; }
        public int? AnoPostergado { get; set; }
        public int? TrimPostergado { get; set; }
        public int? AnoDebito { get; set; }
        public string CnpjEstabelecimento { get; set; }
        public string CnpjIncorporacao { get; set; }
        public string CnpjScp { get; set; }
        public string CodigoMunicipioOuro { get; set; }
        public decimal ValorDebito { get; set; }
        /// <summary>
        /// JsonIgnore keeps OriginalId available to code but excludes it from both serialization
        /// and deserialization.
        /// </summary>
        [JsonIgnore]
        public string OriginalId { get; set; }
    }

    /// <summary>
    /// Holds the same amount, code and period data as Debito, without the establishment,
    /// municipality and postponement fields, plus IdEventoDebito.
    /// </summary>
    public class DebitoAposEvento
    {
        public int IdDebito { get; set; }
        public int IdEventoDebito { get; set; }
        public string CodigoDebito { get; set; }
        public decimal ValorDebito { get; set; }
        public int? PaDebito { get; set; }
        public string CnpjScp { get; set; }
        public string CnpjIncorporacao { get; set; }
    }

    /// <summary>
    /// Describes one suspension and its suspended amounts. The process, decision and court fields
    /// are nullable and can stay unset.
    /// </summary>
    public class Suspensao
    {
        public int TipoSuspensao { get; set; }
        public int? MotivoSuspensao { get; set; }
        public bool? ComDeposito { get; set; }
        public string NumeroProcesso { get; set; }
        public bool? ProcessoTerceiro { get; set; }
        /// <summary>
        /// The date is an int rather than a DateTime, so its numeric form is what gets serialized.
        /// </summary>
        public int? DataDecisao { get; set; }
        public int? VaraJudiciaria { get; set; }
        public string CodigoMunicipioSj { get; set; }
        public List<DebitoSuspenso> ListaDebitosSuspensos { get; set; }
    }

    public class DebitoSuspenso
    {
        public int IdDebitoSuspenso { get; set; }
        public decimal ValorSuspenso { get; set; }
    }
}
