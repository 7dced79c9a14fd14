/*
 * Writes one 1500 line per entry in DIMPEscrituracao.DIMPRegistros1500. Its eleven fields are
 * registered in one fixed order, whatever the CodigoVersao. For each entry, Append copies the
 * values into the shared field objects, formats the period and the two optional indicators as
 * text, and calls AppendLine once. An empty list writes nothing.
 */
#nullable disable
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DIMP.Arquivo.Bloco1;

public class Registro1500 : Registro
{
    private readonly IDIMPCargaDeDados _dimpCargaDeDados;
    private readonly Alpha _codigoInstituicaoParceira = new Alpha("COD_IP_PAR", 255);
    private readonly Alpha _codCliente = new Alpha("COD_CLIENTE", 255);
    private readonly Numerico _indicadorTransacaoExterior = new Numerico(("IND_SUB"), 1);
    private readonly Numerico _indicadorInformacaoExteporanea = new Numerico(("IND_EXTEMP"), 1);
    private readonly Alpha _periodo = new Alpha("PERIODO", 6);
    private readonly Numerico _valor = new Numerico(("VALOR"), 18, true, false, 2);
    private readonly Numerico _quantidade = new Numerico(("QTD"), 10);
    private readonly Alpha _codigoMeioCaptura = new Alpha("COD_MCAPT", 255);
    private readonly Numerico _naturezaOperacao = new Numerico(("NAT_OPER"), 1);
    private readonly Alpha _naturezaJuridicaOrigemOperacao = new Alpha("IND_NAT_JUR", 1);
    private readonly Alpha _indicadorTipoPix = new Alpha("IND_TP_PIX", 1);
    public Registro1500(IDIMPCargaDeDados dimpCargaDeDados)
        : base("1500")
    {
        _dimpCargaDeDados = dimpCargaDeDados;
        base.NewLineCharacter = "\r\n";
        AdicionarCampos();
    }

    private void AdicionarCampos()
    {
        AddField(_codigoInstituicaoParceira);
        AddField(_codCliente);
        AddField(_indicadorTransacaoExterior);
        AddField(_indicadorInformacaoExteporanea);
        AddField(_periodo);
        AddField(_valor);
        AddField(_quantidade);
        AddField(_codigoMeioCaptura);
        AddField(_naturezaOperacao);
        AddField(_naturezaJuridicaOrigemOperacao);
        AddField(_indicadorTipoPix);
    }

    public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
    {
        foreach (var registro1500 in _dimpCargaDeDados.DIMPEscrituracao.DIMPRegistros1500)
        {
            _codigoInstituicaoParceira.Value = registro1500.CodigoInstituicaoParceira;
            _codCliente.Value = registro1500.CodigoCliente;
            // IND_SUB is filled from IndicadorTransacaoPagamento.
            _indicadorTransacaoExterior.Value = registro1500.IndicadorTransacaoPagamento;
            _indicadorInformacaoExteporanea.Value = registro1500.IndicadorInformacaoExteporanea;
            // Periodo is written as a four-digit year followed by a two-digit month, six
            // characters, which matches the PERIODO length.
            _periodo.Value = registro1500.Periodo.ToString("yyyyMM");
            _valor.Value = registro1500.Valor;
            _quantidade.Value = registro1500.QuantidadeOperacoes;
            _codigoMeioCaptura.Value = registro1500.CodigoCaptura;
            _naturezaOperacao.Value = registro1500.NaturezaOperacao;
            // -1 marks an absent value and becomes an empty string. Any other number is written
            // with ToString, so 3 becomes "3" in this one-character field.
            _naturezaJuridicaOrigemOperacao.Value = registro1500.NaturezaJuridicaOrigem == -1
                ? string.Empty
                : registro1500.NaturezaJuridicaOrigem.ToString();
            // IND_TP_PIX follows the same rule: -1 gives an empty field, and any other number is
            // written as its text.
            _indicadorTipoPix.Value = registro1500.IndicadorTipoPix == -1
                ? string.Empty
                : registro1500.IndicadorTipoPix.ToString();
            AppendLine(stringBuilder);
        }
    }
}
