/*
 * Writes at most one 0700 line, carrying ID_PROC from the single DIMPRegistro0700 of the loaded
 * data.
 */
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DIMP.Arquivo.Bloco0
{
	public class Registro0700 : Registro
	{
		private readonly IDIMPCargaDeDados _dimpCargaDeDados;

		private readonly Alpha _idProcesso = new Alpha("ID_PROC", 255, false, false);


		public Registro0700(IDIMPCargaDeDados dimpCargaDeDados): base("0700")
		{
			_dimpCargaDeDados = dimpCargaDeDados;
			NewLineCharacter = "\r\n";

			AdicionarCampos();
		}

		private void AdicionarCampos()
		{
			AddField(_idProcesso);
		}

		public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
		{
			// An Id of 0 means there is no 0700 entry to emit, so the record writes nothing. Any
			// other Id writes exactly one line.
			if (_dimpCargaDeDados.DIMPEscrituracao.DIMPRegistro0700.Id == 0)
			{
				return;
			}

			_idProcesso.Value = _dimpCargaDeDados.DIMPEscrituracao.DIMPRegistro0700.IdentificacaoProcesso;
			AppendLine(stringBuilder);
		}
	}
}
