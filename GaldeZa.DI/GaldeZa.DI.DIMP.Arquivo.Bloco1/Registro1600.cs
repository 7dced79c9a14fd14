/*
 * Writes one 1600 line per entry in DIMPEscrituracao.DIMPRegistros1600. The field set is chosen
 * once in the constructor from CodigoVersao. Versions in ConstantesDIMP.VersaoAnterior get six
 * fields, and other versions add QTD, IND_NAT_JUR and IND_TP_PIX after COD_MCAPT. Append sets all
 * nine values for every entry, whatever the layout, and an empty list writes nothing.
 */
#nullable disable
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DIMP.Arquivo.Bloco1;

public class Registro1600 : Registro
{
    private readonly IDIMPCargaDeDados _dimpCargaDeDados;
    private readonly Alpha _codigoInstituicaoParceira = new Alpha("COD_IP_PAR", 255);
    private readonly Alpha _codCliente = new Alpha("COD_CLIENTE", 255);
    private readonly Alpha _periodo = new Alpha("PERIODO", 6);
    private readonly Numerico _valorCancelado = new Numerico(("VL_CANC"), 18, true, false, 2);
    private readonly Numerico _naturezaOperacao = new Numerico(("NAT_OPER"), 1);
    private readonly Alpha _codigoMeioCaptura = new Alpha("COD_MCAPT", 255);
    private readonly Numerico _quantidade = new Numerico(("QTD"), 10);
    private readonly Alpha _naturezaJuridicaOrigemOperacao = new Alpha("IND_NAT_JUR", 1);
    private readonly Alpha _indicadorTipoPix = new Alpha("IND_TP_PIX", 1);

    public Registro1600(IDIMPCargaDeDados dimpCargaDeDados)
        : base("1600")
    {
        _dimpCargaDeDados = dimpCargaDeDados;
        base.NewLineCharacter = "\r\n";
        AdicionarCampos();
    }

    private void AdicionarCampos()
    {
        // CodigoVersao must be loaded before construction, and the layout chosen here stays fixed
        // for this instance.
        if (ConstantesDIMP.VersaoAnterior.Contains(_dimpCargaDeDados.DIMPEscrituracao.CodigoVersao))
        {
            LayoutAnterior();
            return;
        }
        
        Layout10();
    }

    private void LayoutAnterior()
    {
        AddField(_codigoInstituicaoParceira);
		AddField(_codCliente);
		AddField(_periodo);
		AddField(_valorCancelado);
		AddField(_naturezaOperacao);
		AddField(_codigoMeioCaptura);
    }

    private void Layout10()
    {
        AddField(_codigoInstituicaoParceira);
		AddField(_codCliente);
		AddField(_periodo);
		AddField(_valorCancelado);
		AddField(_naturezaOperacao);
		AddField(_codigoMeioCaptura);
		// The three added fields go after COD_MCAPT, so the first six positions match the older
		// layout.
		AddField(_quantidade);
		AddField(_naturezaJuridicaOrigemOperacao);
		AddField(_indicadorTipoPix);
    }

    public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
    {
        foreach (var registro1600 in _dimpCargaDeDados.DIMPEscrituracao.DIMPRegistros1600)
        {
            _codigoInstituicaoParceira.Value = registro1600.CodigoInstituicaoParceira;
            _codCliente.Value = registro1600.CodigoCliente;
            // Periodo is formatted as yyyyMM, giving six characters for PERIODO.
            _periodo.Value = registro1600.Periodo.ToString("yyyyMM");
            _valorCancelado.Value = registro1600.ValorCancelado;
            _naturezaOperacao.Value = registro1600.NaturezaOperacao;
            _codigoMeioCaptura.Value = registro1600.CodigoCaptura;
            _quantidade.Value = registro1600.QuantidadeOperacoes;
            // -1 means no value and yields an empty field. Any other value goes through ToString,
            // so 1 becomes "1".
            _naturezaJuridicaOrigemOperacao.Value = registro1600.NaturezaJuridicaOrigem == -1
                ? string.Empty
                : registro1600.NaturezaJuridicaOrigem.ToString();
            // IND_TP_PIX uses the same -1 rule as IND_NAT_JUR.
            _indicadorTipoPix.Value = registro1600.IndicadorTipoPix == -1
                ? string.Empty
                : registro1600.IndicadorTipoPix.ToString();
            AppendLine(stringBuilder);
        }
    }
}
