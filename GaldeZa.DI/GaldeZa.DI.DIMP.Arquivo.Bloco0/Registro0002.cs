/*
 * Writes one 0002 line per entry in DIMPEscrituracao.DIMPRegistros0002, with a 14-character
 * CNPJResponsavel and two one-digit numeric fields.
 */
#nullable disable
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DIMP.Arquivo.Bloco0;

public class Registro0002 : Registro
{
    private readonly IDIMPCargaDeDados _dimpCargaDeDados;
    private readonly Alpha _liqTerc = new Alpha("CNPJResponsavel", 14);
    private readonly Numerico _tipoRelac = new Numerico(("LiquidPertence"), 1);
    private readonly Numerico _realBenef = new Numerico(("CNPJDetemInform"), 1);
    public Registro0002(IDIMPCargaDeDados dimpCargaDeDados)
        : base("0002")
    { 
        _dimpCargaDeDados = dimpCargaDeDados;
        base.NewLineCharacter = "\r\n";
		AdicionarCampos();
    }

    private void AdicionarCampos() 
    {
        AddField(_liqTerc);
		AddField(_tipoRelac);
		AddField(_realBenef);
    }

    public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
    {
        // An empty list writes no line. The three field objects are shared across entries, so each
        // pass overwrites all of them before calling AppendLine.
        foreach (var registroIParceiraBio in _dimpCargaDeDados.DIMPEscrituracao.DIMPRegistros0002)
        {
            _liqTerc.Value = registroIParceiraBio.CNPJResponsavel;
            _tipoRelac.Value = registroIParceiraBio.LiquidPertence;
            _realBenef.Value = registroIParceiraBio.CNPJDetemInform;
            AppendLine(stringBuilder);
        }
    }
}
