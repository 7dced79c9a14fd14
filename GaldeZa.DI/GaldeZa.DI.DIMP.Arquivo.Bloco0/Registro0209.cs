/*
 * Writes one 0209 line for each item in the list that the parent passes in slot 1 of its argument
 * array, using eight fixed fields and no data source of its own. Each item overwrites the shared
 * field objects before its line is written.
 */
using System.Collections.Generic;
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DIMP.Arquivo.Bloco0
{
	public class Registro0209 : Registro, IRegistroFilho
	{
		private readonly Alpha _cnpj = new Alpha("CNPJ", 255, false, true);
		private readonly Alpha _nome = new Alpha("NOME", 255, false, true);
		private readonly Alpha _endereco = new Alpha("END", 255, false, true);
		private readonly Alpha _cep = new Alpha("CEP", 8, false, true);
		private readonly Alpha _cod_municipio = new Alpha("COD_MUN", 7, false, true);
		private readonly Alpha _uf = new Alpha("UF", 2, false, true);
		private readonly Alpha _fone = new Alpha("FONE_CONT", 255, false, true);
		private readonly Alpha _email = new Alpha("EMAIL_COUNT", 255, false, true);

		public Registro0209(): base("0209")
		{
			NewLineCharacter = "\r\n";
			AdicionarCampos();
		}

		private void AdicionarCampos()
		{
			AddField(_cnpj);
			AddField(_nome);
			AddField(_endereco);
			AddField(_cep);
			AddField(_cod_municipio);
			AddField(_uf);
			AddField(_fone);
			AddField(_email);
		}

		public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
		{
			// Slot 0 holds the 0201 list, so this record reads slot 1. A null or differently typed
			// value there ends the call with no output.
			var registrosDimp = chaveRegistroSuperior[1] as List<DIMPRegistro0209>;

			if (registrosDimp == null)
			{
				return;
			}

			foreach (var registroDimp in registrosDimp)
			{
				// CNPJ and phone go through SomenteNumeros, while name, address, CEP,
				// municipality, UF and e-mail are copied unchanged.
				_cnpj.Value = registroDimp.CNPJ.SomenteNumeros();
				_nome.Value = registroDimp.Nome;
				_endereco.Value = registroDimp.Endereco;
				_cep.Value = registroDimp.CEP;
				_cod_municipio.Value = registroDimp.CodigoMunicipio;
				_uf.Value = registroDimp.UF;
				_fone.Value = registroDimp.Fone.SomenteNumeros();
				_email.Value = registroDimp.Email;

				AppendLine(stringBuilder);
			}
		}

		public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
		{
		}
	}
}
