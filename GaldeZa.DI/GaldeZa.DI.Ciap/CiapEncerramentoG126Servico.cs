/*
 * Handles the business side of the installment rows. It loads them for one parent and creates and
 * saves them from an imported spreadsheet table. It also derives the outflow ratio and the
 * appropriated amount, and checks field rules. The only internal calls are AplicarCalculos using
 * its two private helpers. SalvarPorPlanilha stores the sheet values as read, so callers needing
 * recomputed values or validation run AplicarCalculos and ValidarCampos themselves.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obberel.DI;
using GaldeZa.DI.Sped.Repositories;

namespace GaldeZa.DI.Ciap
{
    public class CiapEncerramentoG126Servico
    {
        /// <summary>
        /// Returns every row whose IDImobilizado equals id, not rows whose own ID matches; rows
        /// saved by SalvarPorPlanilha carry the detail's ID there, so passing that ID finds them.
        /// </summary>
        public List<CiapEncerramentoG126> ObterTodosPorId(int id)
        {
            var td = DBTaxOne.CreateObject<CiapEncerramentoG126>();

            var query = new TableQuery(td);
            query.Where.Add(new QueryParam(td.Collumns[CiapEncerramentoG126.FieldsName.IDImobilizado], id));

            var retorno = td.FillCollection<CiapEncerramentoG126>(query).ToList();

            return retorno;
        }

        public void SalvarPorPlanilha(IEnumerable<DataTable> tabelas, CiapEncerramentoDetalhe ciapEncerramentoDetalhe)
        {
            // Only the first DataTable with the definition's table name is used and any other
            // tables are ignored; with none, the method returns without saving or changing the
            // detail's list.
            var tabela = tabelas.FirstOrDefault(t => t.TableName == CiapEncerramentoG126.Definition.TableName);

            if (tabela == null) return;

            var listaCiap126 = new List<CiapEncerramentoG126>();

            foreach (DataRow dr in tabela.Rows)
            {
                CiapEncerramentoG126 itemCiap = DBTaxOne.CreateObject<CiapEncerramentoG126>();

                // Both parent links take the detail's ID, overriding whatever the sheet's
                // IDEncerramento column holds.
                itemCiap.IDEncerramento = ciapEncerramentoDetalhe.ID;
                itemCiap.IDImobilizado = ciapEncerramentoDetalhe.ID;
                // Cells are read by their header text from FieldsDescription, not by column name,
                // so the sheet's headers must match the template.
                itemCiap.CodProduto = dr.ObterValorString(CiapEncerramentoG126.FieldsDescription.CodProduto);
                itemCiap.DataInicio = dr.ObterStringParaData(CiapEncerramentoG126.FieldsDescription.DataInicio);
                itemCiap.DataFinal = dr.ObterStringParaData(CiapEncerramentoG126.FieldsDescription.DataFinal);
                itemCiap.NumeroParcela = dr.ObterStringParaInt(CiapEncerramentoG126.FieldsDescription.NumeroParcela);
                itemCiap.ValorParcelaICMS = dr.ObterValorDecimal(CiapEncerramentoG126.FieldsDescription.ValorParcelaICMS);
                itemCiap.ValorSaidasTributada = dr.ObterValorDecimal(CiapEncerramentoG126.FieldsDescription.ValorSaidasTributada);
                itemCiap.ValorTotalSaidas = dr.ObterValorDecimal(CiapEncerramentoG126.FieldsDescription.ValorTotalSaidas);
                itemCiap.IndicePercSaidas = dr.ObterValorDecimal(CiapEncerramentoG126.FieldsDescription.IndicePercSaidas);
                itemCiap.ValorParcelaApropriada = dr.ObterValorDecimal(CiapEncerramentoG126.FieldsDescription.ValorParcelaApropriada);
                itemCiap.GeradoAutomatico = false;

                listaCiap126.Add(itemCiap);
            }

            // All rows are saved in one call after the loop, then appended to the detail's
            // in-memory list so the caller sees them without reloading.
            DBTaxOne.SaveLines(listaCiap126);

            ciapEncerramentoDetalhe.CiapEncerramentoG126List.AddRange(listaCiap126);
        }


        /// <summary>
        /// Recomputes the two derived columns in place. Example: tributadas 750 and total 1000 give
        /// an index of 0.75, and with ValorParcelaICMS 200 the appropriated value is 150. The index
        /// is stored first because the second step reads it back.
        /// </summary>
        public void AplicarCalculos(CiapEncerramentoG126 ciapEncerramentoG126)
        {
            decimal valorSaidasTributadas = ciapEncerramentoG126.ValorSaidasTributada;
            decimal valorTotalSaidas = ciapEncerramentoG126.ValorTotalSaidas;

            //valor índice perc. saídas
            ciapEncerramentoG126.IndicePercSaidas = CalcularIndicePercSaidas(valorSaidasTributadas, valorTotalSaidas);
            decimal indicePercSaidas = ciapEncerramentoG126.IndicePercSaidas;

            //Valor da parcela apropriada
            decimal valorParcelaICMS = ciapEncerramentoG126.ValorParcelaICMS;
            ciapEncerramentoG126.ValorParcelaApropriada = CalcularValorParcelaApropriada(valorParcelaICMS, indicePercSaidas);

        }

        private decimal CalcularIndicePercSaidas(decimal valorSaidasTributadas, decimal valorTotalSaidas)
        {
            // A zero total gives an index of 0 instead of dividing by zero, which in turn makes
            // the appropriated value 0.
            if (valorTotalSaidas == 0) return 0;
            return valorSaidasTributadas / valorTotalSaidas;
        }

        private decimal CalcularValorParcelaApropriada(decimal valorParcelaICMS, decimal indicePercSaidas)
        {
            return valorParcelaICMS * indicePercSaidas;
        }

        /// <summary>
        /// Throws a plain Exception with a user-facing message at the first broken rule, in this
        /// order: product code present, installment from 1 to 48, start date strictly before end
        /// date, end date strictly before the detail's DataMov, taxed outflows not above total
        /// outflows. For example, NumeroParcela 0 stops at the second check and 49 at the third,
        /// and equal dates fail the date checks.
        /// </summary>
        public void ValidarCampos(CiapEncerramentoG126 ciapG126, CiapEncerramentoDetalhe ciapEncerramentoDetalhe)
        {
            if (string.IsNullOrEmpty(ciapG126.CodProduto))
            {
                throw new Exception("Informar Código do Produto é Obrigatório");
            }

            if (ciapG126.NumeroParcela <= 0)
            {
                throw new Exception("Informar o Numero Parcela é Obrigatório");
            }

            if (ciapG126.NumeroParcela < 0 || ciapG126.NumeroParcela > 48)
            {
                throw new Exception("O campo Parcelas deve ser entre 1 e 48");
            }

            if(ciapG126.DataInicio >= ciapG126.DataFinal)
            {
                throw new Exception("A data inicial deve ser menor que a data final");
            }

            if(ciapG126.DataFinal >= ciapEncerramentoDetalhe.DataMov)
            {
                throw new Exception("A data deve ser menor que a data da declaração");
            }

            if(ciapG126.ValorSaidasTributada > ciapG126.ValorTotalSaidas)
            {
                throw new Exception("O valor do somatório das saídas tributadas deve ser menor ou igual ao valor total de saídas.");
            }

        }

    }
}
