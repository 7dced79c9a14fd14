/*
 * Writes at most one 0005 line from DIMPEscrituracao.DIMPRegistro0005. The line carries eight text
 * fields: trade name, address, CEP, municipality code, UF, responsible name, phone and email.
 */
#nullable disable
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DIMP.Arquivo.Bloco0;

public class Registro0005 : Registro
{
    private readonly IDIMPCargaDeDados _dimpCargaDeDados;
    private readonly Alpha _nomeFantasia = new Alpha("FANT", 255);
    private readonly Alpha _endereco = new Alpha("END", 255);
    private readonly Alpha _cep = new Alpha("CEP", 8);
    private readonly Alpha _codMunicipio = new Alpha("COD_MUN", 7);
    private readonly Alpha _uf = new Alpha("UF", 2);
    private readonly Alpha _nomeResponsavel = new Alpha("NOME_RESP", 255);
    private readonly Alpha _fone = new Alpha("FONE", 255);
    private readonly Alpha _email = new Alpha("EMAIL", 255);
    
    public Registro0005(IDIMPCargaDeDados dimpCargaDeDados)
        : base("0005")
    {
        _dimpCargaDeDados = dimpCargaDeDados;
        base.NewLineCharacter = "\r\n";
		AdicionarCampos();
    }

    private void AdicionarCampos() 
    {
        AddField(_nomeFantasia);
		AddField(_endereco);
		AddField(_cep);
		AddField(_codMunicipio);
		AddField(_uf);
		AddField(_nomeResponsavel);
		AddField(_fone);
		AddField(_email);
    }

    public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
    {
        var informacoesEstabelecimentoIdentificado = _dimpCargaDeDados.DIMPEscrituracao.DIMPRegistro0005;
        // A default Id marks the record as absent, and nothing is written. Registro0001 applies
        // the same Id test when it chooses its movement indicator, so the two stay in step.
        if (informacoesEstabelecimentoIdentificado.Id == default) return;

        // All eight values are copied straight from the loaded record with no conversion.
        _nomeFantasia.Value = informacoesEstabelecimentoIdentificado.NomeFantasia;
        _endereco.Value = informacoesEstabelecimentoIdentificado.Endereco;
        _cep.Value = informacoesEstabelecimentoIdentificado.CEP;
        _codMunicipio.Value = informacoesEstabelecimentoIdentificado.CodigoMunicipio;
        _uf.Value = informacoesEstabelecimentoIdentificado.UF;
        _nomeResponsavel.Value = informacoesEstabelecimentoIdentificado.NomeResponsavel;
        _fone.Value = informacoesEstabelecimentoIdentificado.Fone;
        _email.Value = informacoesEstabelecimentoIdentificado.Email;
        AppendLine(stringBuilder);
    }
}
