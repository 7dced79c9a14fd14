/*
 * Writes the 0001 opening line of block 0 with a movement indicator, then the block's detail
 * records. The constructor builds the children in a fixed order: 0002, 0005, 0100, 0200, 0300,
 * 0600, 0700, with 0100 and 0200 each given their own child list. CriarRegistrosFilhos reads
 * DIMPEscrituracao inside the constructor, so that data must already be loaded when this record is
 * created.
 */
#nullable disable
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DIMP.Arquivo.Bloco0;

public class Registro0001 : RegistroAbertura
{
    private readonly IDIMPCargaDeDados _dimpCargaDeDados;
    public Registro0001(IDIMPCargaDeDados dimpCargaDeDados)
        : base("0001")
    { 
        _dimpCargaDeDados = dimpCargaDeDados;
        base.NewLineCharacter = "\r\n";
		AddRecord(new Registro0002(_dimpCargaDeDados));
		AddRecord(new Registro0005(_dimpCargaDeDados));
        AddRecord(new Registro0100(_dimpCargaDeDados, 
            CriarRegistrosFilhos(new Registro0105(_dimpCargaDeDados), new Registro0109())));
        AddRecord(new Registro0200(_dimpCargaDeDados, 
            CriarRegistrosFilhos(new Registro0201(_dimpCargaDeDados), new Registro0209())));
		AddRecord(new Registro0300(_dimpCargaDeDados));
		AddRecord(new Registro0600(_dimpCargaDeDados));
		AddRecord(new Registro0700(_dimpCargaDeDados));
    }

    /// <summary>
    /// Returns the mandatory child alone, or the mandatory child followed by the conditional one
    /// when EhServicoWhiteLabelEVersaoMaiorQue9 is true; for 0100 that gives either 0105 alone or
    /// 0105 then 0109.
    /// </summary>
    private List<IRegistroFilho> CriarRegistrosFilhos(IRegistroFilho registroObrigatorio, IRegistroFilho registroCondicional)
    {
        var registrosFilhos = new List<IRegistroFilho> {registroObrigatorio};
        if (_dimpCargaDeDados.DIMPEscrituracao.EhServicoWhiteLabelEVersaoMaiorQue9())
        {
            registrosFilhos.Add(registroCondicional);
        }
        
        return registrosFilhos;
    }
    
    public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
    {
        var escrituracao = _dimpCargaDeDados.DIMPEscrituracao;
        // The indicator is 1 when 0005 or 0700 has a non-default Id, or when any of the lists
        // 0100, 0200, 0300 or 0600 has an item. For example, a single 0600 entry alone gives 1,
        // and all of them empty gives 0.
        var existeInformacaoParaEscrituracao =
            escrituracao.DIMPRegistro0005.Id != default ||
            escrituracao.DIMPRegistros0100.Any() ||
            escrituracao.DIMPRegistros0200.Any() ||
            escrituracao.DIMPRegistros0300.Any() ||
            escrituracao.DIMPRegistros0600.Any() ||
            escrituracao.DIMPRegistro0700.Id != default;

        AppendLineIndicadorMovimento(stringBuilder, existeInformacaoParaEscrituracao ? (short) 1 : (short) 0);
        // Children are still called when the indicator is 0.
        foreach (var registro in Registros)
        {
            registro.Append(stringBuilder);
        }
    }
}
