/*
 * Writes the 0000 header line of the DIMP file from DIMPEscrituracao and then appends its child
 * records. The constructor registers Registro0001 and Registro0990 as children and then the nine
 * header fields. Append copies the current DIMPEscrituracao values into those fields, writes the
 * header line, and then calls Append on each child in registration order, so the rest of the block
 * follows the header.
 */
#nullable disable
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using Numerico = GaldeZa.DI.Sped.Campos.Numerico;
using NumericoDataComFormatacao = GaldeZa.DI.Sped.Campos.NumericoDataComFormatacao;


namespace GaldeZa.DI.DIMP.Arquivo.Bloco0;

public class Registro0000 : Registro
{
    private readonly IDIMPCargaDeDados _dimpCargaDeDados;
    private readonly NumericoCodigoIdentificacao _codigoVersao = new NumericoCodigoIdentificacao("COD_VER", 2);
    private readonly Numerico _tipoEscrituracao = new Numerico("COD_FIN", 1);
    private readonly Alpha _uf = new Alpha("UF_FISCO", 2, false, true);
    private readonly Alpha _cnpj = new Alpha("CNPJ", 14, false, true);
    private readonly Alpha _nome = new Alpha("NOME", 255, false, true);
    private readonly NumericoDataComFormatacao _dataInicio = new NumericoDataComFormatacao("DT_INI", "yyyyMMdd");
    private readonly NumericoDataComFormatacao _dataFinal = new NumericoDataComFormatacao("DT_FIN", "yyyyMMdd");
    private readonly Numerico _tipoAmbiente = new Numerico("TP_AMB", 1);
    private readonly Alpha _mesValidacao = new Alpha("MES_VAL", 6, false, true);
    
    public Registro0000(IDIMPCargaDeDados dimpCargaDeDados)
        : base("0000")
    {
        _dimpCargaDeDados = dimpCargaDeDados;
        // Lines end in CR LF; every record class in these files sets the same value.
        base.NewLineCharacter = "\r\n";
        // Registro0001 is added before Registro0990 and Append walks the children in that order,
        // so 0990 is written after 0001 and all of its children; 0990 is given this record as its
        // argument.
        AddRecord(new Registro0001(_dimpCargaDeDados));
        AddRecord(new Registro0990(this));
        AdicionarCampos();
    }

    /// <summary>
    /// Fields are registered in this sequence; keep it in step with the record's layout when adding
    /// or moving a field.
    /// </summary>
    private void AdicionarCampos()
    {
        AddField(_codigoVersao);
		AddField(_tipoEscrituracao);
		AddField(_uf);
		AddField(_cnpj);
		AddField(_nome);
		AddField(_dataInicio);
		AddField(_dataFinal);
		AddField(_tipoAmbiente);
		AddField(_mesValidacao);
    }

    public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
    {
        // Values are copied at append time, not at construction, so the line reflects
        // DIMPEscrituracao as it is when the file is written.
        _codigoVersao.Value = _dimpCargaDeDados.DIMPEscrituracao.CodigoVersao;
        _tipoEscrituracao.Value = _dimpCargaDeDados.DIMPEscrituracao.CodigoFinalidade;
        _uf.Value = _dimpCargaDeDados.DIMPEscrituracao.UF;
        _cnpj.Value = _dimpCargaDeDados.DIMPEscrituracao.CNPJ;
        _nome.Value = _dimpCargaDeDados.DIMPEscrituracao.RazaoSocial;
        _dataInicio.Value = _dimpCargaDeDados.DIMPEscrituracao.DataInicial;
        _dataFinal.Value = _dimpCargaDeDados.DIMPEscrituracao.DataFinal;
        _tipoAmbiente.Value = _dimpCargaDeDados.DIMPEscrituracao.TipoAmbiente;
        // MES_VAL is the only header value passed through NoSimbols before assignment; the others
        // are copied as they are.
        _mesValidacao.Value = _dimpCargaDeDados.DIMPEscrituracao.MesValidadoh.NoSimbols();
        AppendLine(stringBuilder);
        
        // Children are appended only after the header line is written, each called with no parent
        // key.
        foreach (var registro in Registros)
        {
            registro.Append(stringBuilder);
        }
    }
}
