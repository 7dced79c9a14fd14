/*
 * Writes one record line for each SCP establishment in the store, in digits-only CNPJ order. Each
 * line is followed by the output of every child record, which gets that establishment and its
 * exempt movements. Only the parameterless Append produces output; the params overload is empty.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Dirf.Layout.Registos
{
    public class RegistroInformacoesDaSociedade : RegistroDirf, IRegistroMovimentoDirf
	{
		#region Fields
		private readonly IDirfStore _dirfStore;
		private readonly List<IRegistroMovimentoDirf> _registroMovimentoDirfs;

		private readonly Alpha _registro = new Alpha("SCP", 3);

		private readonly NumericoCodigoIdentificacaoGiaSp _CNPJDaSociedade = new NumericoCodigoIdentificacaoGiaSp("CNPJDaSociedade", 14, true);

		private readonly Alpha _nomeDaSociedade = new Alpha("NomeDaSociedade", 150);
		#endregion
		public RegistroInformacoesDaSociedade(IDirfStore dirfStore, List<IRegistroMovimentoDirf> registroMovimentoDirfs)
		{
			_registro.Value = "SCP";
			_dirfStore = dirfStore;
			_registroMovimentoDirfs = registroMovimentoDirfs;
			AddFields();
		}

		private void AddFields()
		{
			AddField<Alpha>(_registro);

			AddField<NumericoCodigoIdentificacaoGiaSp>(_CNPJDaSociedade);
			AddField<Alpha>(_nomeDaSociedade);
		}

		public override void Append(IStringBuilder stringBuilder)
		{
			List<DirfMovimentoIsento> movimentoIsentos = _dirfStore.MovimentosIsentos;

			foreach (Estabelecimento estabelecimento in _dirfStore.EstabelecimentoScp.OrderBy(x => x.Cnpj.OnlyNumbers()))
			{
				// Movements belong to an establishment when their EntidadeId equals its Codigo.
				// The filtered list can be empty, yet this line is still written and the children
				// are still called with it.
				List<DirfMovimentoIsento> movimeentosIsento = movimentoIsentos.Where(x => x.EntidadeId == estabelecimento.Codigo).ToList();

				_CNPJDaSociedade.Value = estabelecimento.Cnpj.OnlyNumbers();
				_nomeDaSociedade.Value = estabelecimento.Nome;

				AppendLine(stringBuilder);

				// Children run in list order, so the order of _registroMovimentoDirfs sets the
				// order of the lines under each SCP line.
				foreach (var registroMovimentoDirf in _registroMovimentoDirfs)
				{
					registroMovimentoDirf.Append(stringBuilder, estabelecimento, movimeentosIsento);
				}
			}
		}

		/// <summary>
		/// The receitas list is ignored; this runs the parameterless Append over the whole store.
		/// </summary>
		public void Append(IStringBuilder stringBuilder, List<MovimentoDirf> receitas)
			=> Append(stringBuilder);

		public override void Append(IStringBuilder stringBuilder, params object[] parametro)
		{
		}
	}
}
