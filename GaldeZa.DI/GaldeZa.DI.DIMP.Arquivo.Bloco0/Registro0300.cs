/*
 * Writes one 0300 line for each entry in DIMPRegistros0300 of the loaded data, with ten fixed
 * fields and no child records. The constructor registers the fields once, and Append reuses those
 * same field objects for every entry.
 */
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;


namespace GaldeZa.DI.DIMP.Arquivo.Bloco0
{
	public class Registro0300 : Registro
	{
		private readonly IDIMPCargaDeDados _dimpCargaDeDados;

		private readonly Alpha _codigoInstituicaoParceira = new Alpha("COD_IP_PAR", 255);
		private readonly Alpha _cnpj = new Alpha("CNPJ", 14);
		private readonly Alpha _nomeRazao = new Alpha("NOME", 255);
		private readonly Alpha _enderero = new Alpha("END", 255);
		private readonly Alpha _cep = new Alpha("CEP", 8);
		private readonly Alpha _codigoMunicipio = new Alpha("COD_MUN", 7);
		private readonly Alpha _uf = new Alpha("UF", 2);
		private readonly Alpha _nomeReposavel = new Alpha("NOME_RESP", 255);
		/// <summary>
		/// FONE here is registered with 11, while the phone fields of the other records in this
		/// block use 255.
		/// </summary>
		private readonly Alpha _fone = new Alpha("FONE", 11);
		private readonly Alpha _email = new Alpha("EMAIL", 255);

		public Registro0300(IDIMPCargaDeDados dimpCargaDeDados): base("0300")
		{
			_dimpCargaDeDados = dimpCargaDeDados;

			NewLineCharacter = "\r\n";

			AdicionarCampos();
		}

		private void AdicionarCampos()
		{
			AddField(_codigoInstituicaoParceira);
			AddField(_cnpj);
			AddField(_nomeRazao);
			AddField(_enderero);
			AddField(_cep);
			AddField(_codigoMunicipio);
			AddField(_uf);
			AddField(_nomeReposavel);
			AddField(_fone);
			AddField(_email);
		}

		/// <summary>
		/// chaveRegistroSuperior is ignored, since this record is driven only by the loaded data.
		/// An empty list writes no line.
		/// </summary>
		public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
		{
			foreach (var registroDimp in _dimpCargaDeDados.DIMPEscrituracao.DIMPRegistros0300)
			{
				// Every field is set on each pass, so no value from the previous entry carries
				// into the next line.
				_codigoInstituicaoParceira.Value = registroDimp.CodigoInstituicaoParceira;
				_cnpj.Value = registroDimp.CNPJ;
				_nomeRazao.Value = registroDimp.NomeEmpresarial;
				_enderero.Value = registroDimp.Endereco;
				_cep.Value = registroDimp.CEP;
				_codigoMunicipio.Value = registroDimp.CodigoMunicipio;
				_uf.Value = registroDimp.UF;
				_nomeReposavel.Value = registroDimp.NomeResponsavel;
				_fone.Value = registroDimp.Fone;
				_email.Value = registroDimp.Email;
				AppendLine(stringBuilder);
			}

		}
	}
}
