/*
 * Writes one record line for each stored Z-reduction whose emission date matches the DocDoc of at
 * least one given movement. The constructor registers seven fields, then registers the given
 * movement records. Append looks up the ECF equipment for each matching reduction, fills the
 * shared field objects and writes a line. Because the fields are instance state, each iteration
 * overwrites the previous values before the next line.
 */
using System.Collections.Generic;
using GaldeZa.DI.DiefPA.Registros.Campos;
using GaldeZa.DI.DiefPA.Settings;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;

using System.Linq;

namespace GaldeZa.DI.DiefPA.Registros
{
    public class Registro34 : RegistroDiefPa, IRegistroMovimentoGia
    {
        private readonly IDiefPaStore _diefPaStore;
        private readonly List<IRegistroMovimentoGia> _registroMovimentos;

        public Registro34(IDiefPaStore diefPaStore, List<IRegistroMovimentoGia> registroMovimentos) : base("88")
        {
            _diefPaStore = diefPaStore;
            _registroMovimentos = registroMovimentos;
            AddFields();
            // ToList<IRegistroGia> builds a new list typed as the base record interface, so the
            // caller's list is not the one handed to AddRecords.
            AddRecords(_registroMovimentos.ToList<IRegistroGia>());
        }



        readonly AlphaGiaSp _subtipoRegistro = new AlphaGiaSp("Subtipo de Registro", 2);
        readonly AlphaGiaSp _nSerie = new AlphaGiaSp(nameof(_nSerie), 20);
        readonly NumericoGiaSp _contadorReducaoZ = new NumericoGiaSp("_contadorReducaoZ", 4, true, true, 0);
        readonly NumericoGiaSp _vendaBruta = new NumericoGiaSp("_vendaBruta", 6, true, true, 0);
        readonly NumericoGiaSp _coo = new NumericoGiaSp("_coo", 6, true, true, 0);
        readonly NumericoGiaSp _cOoReinicio = new NumericoGiaSp("_cOoReinicio", 3, true, true, 0);
        readonly NumericoGiaSp _grandeTotalFinal = new NumericoGiaSp("_grandeTotalFinal", 15, true, true, 0);

        private void AddFields()
        {
            AddField(_subtipoRegistro);
            AddField(_nSerie);
            AddField(_contadorReducaoZ);
            AddField(_vendaBruta);
            AddField(_coo);
            AddField(_cOoReinicio);
            AddField(_grandeTotalFinal);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Empty movements write nothing, and a reduction matched by several movements is still
            // written once.
            foreach (var reducaoZ in _diefPaStore.ReducoesZ.Where(c => movimentos.Any(m => m.DocDoc == c.DataEmissao)))
            {
                // First throws InvalidOperationException if no equipment has the reduction's
                // EquipamentoId.
                var equipamentoEcf =
                    _diefPaStore.EquipamentosEcfs.First(v => v.Codigo == reducaoZ.EquipamentoId);

                _subtipoRegistro.Value = "34";
                _nSerie.Value = equipamentoEcf.NumeroSerie;
                _contadorReducaoZ.Value = reducaoZ.ContadorReducao;
                _vendaBruta.Value = reducaoZ.VendaBruta;
                // The COO field is cleared on every line rather than taken from the reduction.
                _coo.Value = string.Empty;
                _cOoReinicio.Value = reducaoZ.CooReinicio;
                _grandeTotalFinal.Value = reducaoZ.GranTotalFinal;

                AppendLine(stringBuilder);
            }
        }
    }
}
