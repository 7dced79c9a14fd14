/*
 * Writes the 8020 header line and then its child lines. The IND_QVA flag comes from the store's
 * movement list, and the period dates come from the same store. Once the header is written, the
 * full movement list is handed to the children in RegistroFilhos, so every child line follows the
 * header.
 */
using System.Collections.Generic;
using GaldeZa.Tipos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SefII.Bloco8
{
    /// <summary>
    /// Totalização, por CFOP, da Prestação de Serviços de Transporte e de Comunicação de Imposto Destacado em NFST
    /// e CTST – MENSAL
    /// </summary>
    public class Registro8020 : Registro, IRegistroMovimentoPai
    {
        private readonly IStoreSef _storeSef;

        private readonly Numerico _indConteudo = new Numerico("IND_QVA", 1, true);
        private readonly NumericoData _dataInicial = new NumericoData("DT_INI", true);
        private readonly NumericoData _dataFinal = new NumericoData("DT_FIN", true);

        public Registro8020(IStoreSef storeSef) : base("8020")
        {
            _storeSef = storeSef;
            AddFields();
        }

        private void AddFields()
        {
            AddField<Numerico>(_indConteudo);
            AddField<NumericoData>(_dataInicial);
            AddField<NumericoData>(_dataFinal);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            List<Movimento> movimentos = _storeSef.Movimentos;

            // An empty list gives 1. A list with any movement gives 0, and cancelled movements
            // count here because the list is not filtered first.
            _indConteudo.Value = (short)(movimentos.IsEmpty() ? 1 : 0);
            _dataInicial.Value = _storeSef.DataInicio;
            _dataFinal.Value = _storeSef.DataFinal;

            AppendLine(stringBuilder);

            RegistroFilhos.Append(stringBuilder, movimentos);
        }

        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
