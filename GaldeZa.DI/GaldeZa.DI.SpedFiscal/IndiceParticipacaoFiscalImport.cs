/*
 * Reads a pipe-delimited file into IndiceParticipacaoFiscalLayout records and maps each one into
 * an IndiceParticipacaoFiscal object obtained from DBTaxOne. It passes the batch to
 * DBTaxOne.SaveLines and returns the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FileHelpers;

namespace GaldeZa.DI.SpedFiscal
{
	public class IndiceParticipacaoFiscalImport
	{
		public object Importar(string filename)
		{
			try
			{
				var records = new FileHelperEngine(typeof(IndiceParticipacaoFiscalLayout))
					.ReadFile(filename) as IndiceParticipacaoFiscalLayout[];


				var list = new List<IndiceParticipacaoFiscal>();
				// If the cast yields null, mapping is skipped and an empty list is returned
				// without saving.
				if (records != null)
					foreach (var record in records)
					{

						var obj = DBTaxOne.CreateObject<IndiceParticipacaoFiscal>();
						obj.Codigo = record.Codigo;
						obj.Descricao = record.Descricao;
						obj.Data = Convert.ToDateTime(record.Data);

						list.Add(obj);

					}
				if (list.Any())
				{
					DBTaxOne.SaveLines(list);
				}
				return list;
			}
			catch (Exception ex)
			{
				// The original exception, with its stack trace text, survives only inside the
				// message string.
				throw new Exception(ex.ToString());
			}
		}
	}
}
