/*
 * Defines record 0006 with three text fields, NOME_TEC, FONE and EMAIL, each up to 255 characters,
 * registered in the constructor. Its Append override has an empty body, so calling it writes no
 * line.
 */
#nullable disable

using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DIMP.Arquivo.Bloco0;

public class Registro0006 : Registro
{
    private readonly IDIMPCargaDeDados _dimpCargaDeDados;
    private readonly Alpha _nomeTecnico = new Alpha("NOME_TEC", 255);
    private readonly Alpha _fone = new Alpha("FONE", 255);
    private readonly Alpha _email = new Alpha("EMAIL", 255);
    
    public Registro0006(IDIMPCargaDeDados dimpCargaDeDados)
        : base("0006")
    { 
        _dimpCargaDeDados = dimpCargaDeDados;
        base.NewLineCharacter = "\r\n";
		AdicionarCampos();
    }

    private void AdicionarCampos() 
    {
        AddField(_nomeTecnico);
		AddField(_fone);
		AddField(_email);
    }

    public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
    {
    }
}
