/*
 * Writes one record line for each individual (by CPF) found both among the store's participants
 * and in the exempt movements passed in. After each line, every child record writes its own lines
 * from that individual's movements. Output comes only through the params overload; the other two
 * Append overloads write nothing. The same field objects are reused for every participant, so each
 * one is overwritten before AppendLine.
 */
using System.Collections.Generic;
using System.Linq;
using LinqToDB.Common;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Dirf.Layout.Registos
{
    /// <summary>
    /// Called with parametro[0] as the establishment and parametro[1] as a List of
    /// DirfMovimentoIsento.
    /// </summary>
    public class RegistroBeneficiarioScpFisica : RegistroDirf, IRegistroMovimentoDirf
	{
		#region Fields
		private readonly List<IRegistroMovimentoDirf> _registroMovimentoDirfs;
		private readonly IDirfStore _dirfStore;

		private readonly Alpha _registro = new Alpha("BPFSCP", 6);

		private readonly NumericoCodigoIdentificacaoGiaSp _CPF = new NumericoCodigoIdentificacaoGiaSp("CPF", 11, true);

		private readonly Alpha _Nome = new Alpha("NomeDaSociedade", 60);

		private readonly NumericoRegistroDirf _percentualPartipacao = new NumericoRegistroDirf("PercentualPartipacao", 4, true, true, 1);
		#endregion
		public RegistroBeneficiarioScpFisica(IDirfStore dirfStore, List<IRegistroMovimentoDirf> registroMovimentoDirfs)
		{
			_registro.Value = "BPFSCP";
			_registroMovimentoDirfs = registroMovimentoDirfs;
			_dirfStore = dirfStore;
			AddFields();
		}

		private void AddFields()
		{
			AddField<Alpha>(_registro);

			AddField<NumericoCodigoIdentificacaoGiaSp>(_CPF);
			AddField<Alpha>(_Nome);
			AddField<NumericoRegistroDirf>(_percentualPartipacao);
		}

		public override void Append(IStringBuilder stringBuilder, params object[] parametro)
		{
			Estabelecimento estabelecimento = parametro[0] as Estabelecimento;
			List<DirfMovimentoIsento> movimentoIsento = parametro[1] as List<DirfMovimentoIsento>;

			// A null list, from a failed as-cast or a null argument, writes no line and calls no
			// child, and so does an empty list.
			if (movimentoIsento.IsNullOrEmpty())
			{
				return;
			}

			// The join yields one row per matching participant and movement pair, compared on
			// digits-only CPF. Grouping by stored CPF and name collapses these rows, so a
			// participant with three movements still gets one line. Sorting by digits-only CPF
			// fixes the output order.
			var ParticipanteContratadosDirf =
			(from participante in _dirfStore.Participantes.Where(x => !string.IsNullOrEmpty(x.Cpf))
			 join movimento in movimentoIsento on participante.Cpf.OnlyNumbers() equals movimento.Cpf.OnlyNumbers()
			 select new { participante, movimento }).GroupBy(a => new { Cpf = a.participante.Cpf, Nome = a.participante.Nome }, b => b.participante).OrderBy(grupo => grupo.Key.Cpf.OnlyNumbers()).ToList();

			foreach (var participante in ParticipanteContratadosDirf)
			{
				_CPF.Value = participante.Key.Cpf.OnlyNumbers();
				_Nome.Value = participante.Key.Nome;
				// The percentage is always set to 1.0 here; it is not derived from the movements.
				_percentualPartipacao.Value = 1.0m;

				AppendLine(stringBuilder);

				// Each child receives only the movements whose digits-only CPF matches this
				// participant, so the child lines follow this participant's line.
				foreach (IRegistroMovimentoDirf registroMovimentoDirf in _registroMovimentoDirfs)
				{
					registroMovimentoDirf.Append(stringBuilder, estabelecimento, movimentoIsento.Where(c => c.Cpf.OnlyNumbers() == participante.Key.Cpf.OnlyNumbers()).ToList());
				}
			}
		}

		/// <summary>
		/// The receitas list is ignored; this forwards to the empty overload below.
		/// </summary>
		public void Append(IStringBuilder stringBuilder, List<MovimentoDirf> receitas)
			=> Append(stringBuilder);

		public override void Append(IStringBuilder stringBuilder)
		{
		}
	}
}
