/*
 * Writes type 06 totalling records. For every block of the file and every record in each block, it
 * emits one line per entry of that record's GetCountSum result, holding the record type and its
 * count. Control passes from Append through AppendByBloco and AppendByRegistro to AddRegistro,
 * which fills the two shared fields and appends the line.
 */
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.Cat1799.Layout
{
  public class Registro06 : Registro
  {
    /// <summary>
    /// The file whose blocks and records are counted. It is passed in through the constructor
    /// parameter named registroCount.
    /// </summary>
    private readonly IArquivo _arquivo;
    /// <summary>
    /// Record type written in a 4-character field.
    /// </summary>
    private readonly AlphaGiaSp _tipoRegistro = new AlphaGiaSp("TIPO_REGISTRO_SER_TOTALIZADO", 4, false, false, null);
    private readonly NumericoGiaSp _quantidadeLinhasRegistroAnterior = new NumericoGiaSp("QUANTIDADE_LINHAS_REGISTRO_ANTERIOR", 1, true, true, 0);

    /// <summary>
    /// Registers the two fields with record code 06, so each line holds the type and then the
    /// count.
    /// </summary>
    public Registro06(IArquivo registroCount) : base("06")
    {
      _arquivo = registroCount;

      AddFields();
    }

    private void AddFields()
    {
      AddField(_tipoRegistro);
      AddField(_quantidadeLinhasRegistroAnterior);
    }

    public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
    {
      foreach (var bloco in _arquivo.Blocos)
      {
        // Each block is passed on as IBloco through the as cast.
        AppendByBloco(stringBuilder, bloco as IBloco);
      }
    }

    /// <summary>
    /// Sets both fields before AppendLine, because the line is built from their current values.
    /// </summary>
    private void AddRegistro(IStringBuilder stringBuilder, string registro, long pLinhas)
    {
      _tipoRegistro.Value = registro;
      _quantidadeLinhasRegistroAnterior.Value = pLinhas;
      AppendLine(stringBuilder);
    }

    private void AppendByBloco(IStringBuilder stringBuilder, IBloco bloco)
    {
      foreach (var registro in bloco.Registros)
      {
        AppendByRegistro(stringBuilder, registro);
      }
    }

    private void AppendByRegistro(IStringBuilder stringBuilder, IRegistro registro)
    {
      // Each pair from GetCountSum supplies a key used as the record type and a value used as the
      // line count.
      foreach (var item in registro.GetCountSum())
      {
        AddRegistro(stringBuilder, item.Key, item.Value);
      }
    }
  }
}
