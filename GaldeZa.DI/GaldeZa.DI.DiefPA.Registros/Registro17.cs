/*
 * Builds the initial-stock record of the DIEF-PA file. At Append it reads the store's current
 * final-stock list, sums the ICMS values by ownership code into numeric fields, and writes one
 * line under record type "88" with subtype "17". The constructor registers the fields and child
 * movement records before any Append call.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DiefPA.Settings;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.SpedFiscal;
using TaxOne.Tipos;

namespace GaldeZa.DI.DiefPA.Registros
{
     /// <summary>
     /// Estoque bens - inicial
     /// </summary>
     public class Registro17 : RegistroDiefPa, IRegistroMovimentoGia
     {
         private readonly IDiefPaStore _diefPaStore;

         private readonly List<IRegistroMovimentoGia> _registroMovimentos;

         private readonly AlphaGiaSp _subtipoRegistro = new AlphaGiaSp("Subtipo de Registro", 2, false, false, null);
         private readonly NumericoGiaSp _estoqueInic = new NumericoGiaSp("Estoque Inicial", 14, true, true, 2);
         private readonly NumericoGiaSp _estoqueUsoConsumo = new NumericoGiaSp("Estoque Uso", 14, true, true, 2);
         private readonly NumericoGiaSp _estoqueTerceiros = new NumericoGiaSp("Estoque terceiros", 14, true, true, 2);
         private readonly NumericoGiaSp _totalEstoqueInic = new NumericoGiaSp("Total Estoque Inicial", 14, true, true, 2);


         /// <summary>
         /// The same movement list is kept in a field and also passed to the base class as generic
         /// records.
         /// </summary>
         public Registro17(IDiefPaStore diefPaStore, List<IRegistroMovimentoGia> registroMovimentos) : base("88")
         {
             _diefPaStore = diefPaStore;
             _registroMovimentos = registroMovimentos;
             AddFields();
             AddRecords(registroMovimentos.ToList<IRegistroGia>());
         }
         private void AddFields()
         {
             AddField(_subtipoRegistro);
             AddField(_estoqueInic);
             AddField(_estoqueUsoConsumo);
             AddField(_estoqueTerceiros);
             AddField(_totalEstoqueInic);
         }

         public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
         {
             var estoques = _diefPaStore.EstoqueFinalAtual;
             _subtipoRegistro.Value = "17";
             _estoqueInic.Value = estoques.Where(c => c.CodPropriedade == "1").Sum(c => c.ValorIcms);
             _estoqueTerceiros.Value = estoques.Where(c => c.CodPropriedade == "2").Sum(c => c.ValorIcms);
             // The total is read back from the two fields, so it must come after their assignment.
             _totalEstoqueInic.Value = _estoqueInic.Value.To<decimal>() + _estoqueTerceiros.Value.To<decimal>();

             // The line is written from the current field values, so every assignment above has to
             // happen first.
             AppendLine(stringBuilder, null);

         }
     }
 }
