/*
 * Writes one record line for each company (by CNPJ) found both among the store's participants and
 * in the exempt movements passed in. After each line, every child record writes its own lines from
 * that company's movements. Output comes only through the params overload; the other two Append
 * overloads write nothing. The same field objects are reused for every company, so each one is
 * overwritten before AppendLine.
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
    public class RegistroBeneficiarioScpJuridica : RegistroDirf, IRegistroMovimentoDirf
	{
		#region Fields
		private readonly List<IRegistroMovimentoDirf> _registroMovimentoDirfs;
		private readonly IDirfStore _dirfStore;

		private readonly Alpha _registro = new Alpha("BPJSCP", 6);

		private readonly NumericoCodigoIdentificacaoGiaSp _CNPJ = new NumericoCodigoIdentificacaoGiaSp("CNPJ", 14, true);

		private readonly Alpha _NomeEmpresarial = new Alpha("NomeEmpresarial", 60);

		private readonly NumericoRegistroDirf _percentualPartipacao = new NumericoRegistroDirf("PercentualPartipacao", 4, true, true, 1);

		#endregion
		public RegistroBeneficiarioScpJuridica(IDirfStore dirfStore, List<IRegistroMovimentoDirf> registroMovimentoDirfs)
		{
			_registro.Value = "BPJSCP";
			_registroMovimentoDirfs = registroMovimentoDirfs;
			_dirfStore = dirfStore;
			AddFields();
		}

		private void AddFields()
		{
			AddField<Alpha>(_registro);

			AddField<NumericoCodigoIdentificacaoGiaSp>(_CNPJ);
			AddField<Alpha>(_NomeEmpresarial);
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
			// digits-only CNPJ. Grouping by stored CNPJ and name collapses these rows, so a
			// company with four movements still gets one line. Sorting by digits-only CNPJ fixes
			// the output order.
			var ParticipanteContratadosDirf =
			(from participante in _dirfStore.Participantes.Where(x => !string.IsNullOrEmpty(x.Cnpj))
			 join movimento in movimentoIsento on participante.Cnpj.OnlyNumbers() equals movimento.Cnpj.OnlyNumbers()
			 select new { participante, movimento }).GroupBy(a => new { Cnpj = a.participante.Cnpj, Nome = a.participante.Nome }, b => b.participante).OrderBy(grupo => grupo.Key.Cnpj.OnlyNumbers()).ToList();

			foreach (var participante in ParticipanteContratadosDirf)
			{
				_CNPJ.Value = participante.Key.Cnpj.OnlyNumbers();
				_NomeEmpresarial.Value = participante.Key.Nome;
				// The percentage is always set to 1.0 here; it is not derived from the movements.
				_percentualPartipacao.Value = 1.0m;

				AppendLine(stringBuilder);

				// Each child receives only the movements whose digits-only CNPJ matches this
				// company, so the child lines follow this company's line.
				foreach (IRegistroMovimentoDirf registroMovimentoDirf in _registroMovimentoDirfs)
				{
					registroMovimentoDirf.Append(stringBuilder, estabelecimento, movimentoIsento.Where(c => c.Cnpj.OnlyNumbers() == participante.Key.Cnpj.OnlyNumbers()).ToList());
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
