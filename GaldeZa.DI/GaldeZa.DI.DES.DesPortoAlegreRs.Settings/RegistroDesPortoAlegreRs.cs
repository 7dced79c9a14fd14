/*
 * Base for tab-delimited records. Subclasses register fields in output order with AddField and
 * child records with AddRecord, then call AppendLine to write one line. AppendLine separates the
 * record from earlier content with a newline and writes each field with a tab between fields.
 * Output from the optional executeBefore callback goes on the following line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DES.DesPortoAlegreRs.Settings
{
	public abstract class RegistroDesPortoAlegreRs : IRegistroDesPortoAlegreRs
	{
		private const char Delimiter = '\t';
		public bool NotIncludeLineDelimiter { get; set; }

		public abstract void Append(IStringBuilder stringBuilder);


		protected RegistroDesPortoAlegreRs()
		{
			Registros = new List<IRegistroDesPortoAlegreRs>();
			Campos = new List<ICampo>();
		}

		public IList<ICampo> Campos { get; set; }

		public IList<IRegistroDesPortoAlegreRs> Registros { get; set; }

		public void AppendLine(IStringBuilder stringBuilder, Action<IStringBuilder> executeBefore = null)
		{
			try
			{
				IStringBuilder builder = null;

				// The callback runs first into its own builder, but its output is appended only
				// after this record's fields.
				if (executeBefore != null)
				{
					builder = new StringBuilderSped(new StringBuilder());
					executeBefore(builder);
				}

				// A newline is added only when content already exists, so the first record has no
				// leading line break.
				if (stringBuilder.Length > 0)
				{
					stringBuilder.Append(Environment.NewLine);
				}

				int index = 0;
				foreach (ICampo campo in Campos)
				{
					index++;
					var noIncludeDelimiter = NotIncludeLineDelimiter && (Campos.First() == campo);
					// Only the last field omits the trailing tab, so fields A, B, C are written as
					// A, tab, B, tab, C.
					if (index == Campos.Count)
					{
						noIncludeDelimiter = true;
					}
					else
					{
						noIncludeDelimiter = false;
					}
					ApendField(stringBuilder, campo, noIncludeDelimiter);
				}

				if (builder != null && builder.Length > 0)
				{
					stringBuilder.Append(Environment.NewLine);
					stringBuilder.Append(builder);
				}
			}
			catch (Exception ex)
			{
				// Any failure is rethrown with the original exception kept as the inner exception.
				throw new Exception("Erro ao processar registro", ex);
			}
		}

		/// <summary>
		/// This method is virtual, so a subclass can change how a field is rendered. The base
		/// version appends the field, then a tab unless told not to.
		/// </summary>
		protected virtual void ApendField(IStringBuilder stringBuilder, ICampo campo, bool noIncludeDelimiter)
		{
			stringBuilder.Append(campo);
			if (!noIncludeDelimiter)
			{
				stringBuilder.Append(Delimiter);
			}
		}

		protected T AddField<T>(T field) where T : ICampo
		{
			Campos.Add(field);
			return field;
		}

		protected void AddRecords(IList<IRegistroDesPortoAlegreRs> registros)
		{
			if (registros.IsEmpty())
			{
				return;
			}

			foreach (var registro in registros)
			{
				AddRecord(registro);
			}
		}

		protected T AddRecord<T>(T registro) where T : IRegistroDesPortoAlegreRs
		{
			Registros.Add(registro);
			return registro;
		}

	}
}
