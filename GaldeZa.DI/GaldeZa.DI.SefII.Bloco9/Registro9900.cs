/*
 * Emits one 9900 line per record type counted across the file's blocks, holding the type code and
 * its line count, then a closing line for 9999 with count 1. Both fields are shared instance state
 * that AddRegistro overwrites before each AppendLine, so lines come out in the order the blocks,
 * records and GetCountSum entries are enumerated.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.Bloco9
{
	/// <summary>
	/// Registros do Arquivo
	/// </summary>
	public class Registro9900 : Registro
	{
		private readonly IArquivo _arquivo;
		#region Campos

		private readonly Alpha _registroLocal = new Alpha("REG_BLC", 4, false, true);
		private readonly Numerico _quantidadeRegistros = new Numerico("QTD_REG_BLC", 20);

		#endregion Campos

		public Registro9900(IArquivo registroCount) : base("9900")
		{
			_arquivo = registroCount;
			AddFields();
		}

		public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
		{
			foreach (var bloco in _arquivo.Blocos)
				AppendByBloco(stringBuilder, bloco as IBloco);

			AddRegistro(stringBuilder, "9999", 1);
		}

		private void AddRegistro(IStringBuilder stringBuilder, string registro, long pLinhas)
		{
			// The count reported for 9900 itself is raised by 4: if GetCountSum yields 10 for
			// "9900", the line shows 14.
			if (registro == "9900")
				pLinhas += 4;

			_registroLocal.Value = registro;
			_quantidadeRegistros.Value = pLinhas;

			AppendLine(stringBuilder);
		}

		private void AppendByBloco(IStringBuilder stringBuilder, IBloco bloco)
		{
			foreach (var registro in bloco.Registros)
				AppendByRegistro(stringBuilder, registro);
		}

		private void AppendByRegistro(IStringBuilder stringBuilder, IRegistro registro)
		{
			foreach (var reg in registro.GetCountSum())
				AddRegistro(stringBuilder, reg.Key, reg.Value);
		}

		private void AddFields()
		{
			this.AddField(_registroLocal);
			this.AddField(_quantidadeRegistros);
		}
	}
}
