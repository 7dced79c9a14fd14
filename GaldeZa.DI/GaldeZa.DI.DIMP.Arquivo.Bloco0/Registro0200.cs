/*
 * Writes one 0200 line for each entry in DIMPRegistros0200, and after each one has every child
 * record write its lines for that entry. Whether SMARTPOS is part of the line depends on the
 * declaration version: versions in ConstantesDIMP.VersaoAnterior use five fields, and others use
 * six. As in Registro0100, the children get an array with the entry's 0201 list at index 0 and its
 * 0209 list at index 1.
 */
using System.Collections.Generic;
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DIMP.Arquivo.Bloco0
{
	public class Registro0200 : Registro
	{
		private readonly IDIMPCargaDeDados _dimpCargaDeDados;
		private readonly List<IRegistroFilho> _registrosFilhos;

		private readonly Alpha _codigoMeioCaptura = new Alpha("COD_MCAPT", 255, false, false);
		private readonly Alpha _numeroLogico = new Alpha("NUM_LOG", 255, false, false);
		private readonly Numerico _tipoTecnologia = new Numerico("TIPO_TECN", 1, true);		
		private readonly Numerico _terminalProprio = new Numerico("TERM_PROP", 1, true);
		private readonly Alpha _marca = new Alpha("MARCA", 255, false, false);
		private readonly Alpha _smartPOS = new Alpha("SMARTPOS", 1, false, false);

		public Registro0200(IDIMPCargaDeDados dimpCargaDeDados, List<IRegistroFilho> registrosFilhos): base("0200")
		{
			_dimpCargaDeDados = dimpCargaDeDados;
			NewLineCharacter = "\r\n";

			_registrosFilhos = registrosFilhos;
			registrosFilhos.ForEach(c => Registros.Add(c));

			AdicionarCampos();
		}

		private void AdicionarCampos()
		{
			// The version check runs in the constructor, so the loaded data must already hold
			// CodigoVersao.
			if (ConstantesDIMP.VersaoAnterior.Contains(_dimpCargaDeDados.DIMPEscrituracao.CodigoVersao))
			{
				LayoutAnterior();
				return;
			}

			Layout10();
		}

		private void LayoutAnterior()
		{
			AddField(_codigoMeioCaptura);
			AddField(_numeroLogico);
			AddField(_tipoTecnologia);
			AddField(_terminalProprio);
			AddField(_marca);			
		}

		private void Layout10()
		{
			AddField(_codigoMeioCaptura);
			AddField(_numeroLogico);
			AddField(_tipoTecnologia);
			AddField(_terminalProprio);
			AddField(_marca);
			AddField(_smartPOS);
		}

		public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
		{
			foreach (var registroDimp in _dimpCargaDeDados.DIMPEscrituracao.DIMPRegistros0200)
			{
				_codigoMeioCaptura.Value = registroDimp.CodigoCaptura;
				_numeroLogico.Value = registroDimp.NumeroLogicoCaptura;
				_tipoTecnologia.Value = registroDimp.TipoTecnologia;
				_terminalProprio.Value = registroDimp.Terminal;
				_marca.Value = registroDimp.Marca;
				// A value of -1 becomes an empty value, and any other number is written as its
				// decimal text, so 1 becomes "1". The field is assigned even under the older
				// layout.
				_smartPOS.Value = registroDimp.SmartPOS == -1 ? string.Empty : registroDimp.SmartPOS.ToString();
				
				AppendLine(stringBuilder);
				
				foreach (var registro in _registrosFilhos)
				{
					((IRegistro)registro).Append(stringBuilder, new object[] { registroDimp.DIMPRegistros0201, registroDimp.DIMPRegistros0209 });
				}
			}
		}
	}
}
