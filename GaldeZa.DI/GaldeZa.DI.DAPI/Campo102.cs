/*
 * Builds one DAPI line with the total ICMS ST of the store's outgoing movements, keeping only
 * those that pass SomenteSaidasInternas. The constructor registers five field objects once. Append
 * filters and sums first, fills every field from the store, and calls AppendLine last, so every
 * value is in place when the line is produced. Unlike Campo101, which sums the same property, this
 * line reads outgoing rather than entry movements.
 */
using System.Linq;
using GaldeZa.DI.DAPI.Settings;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DAPI
{
    
    public class Campo102 : RegistroDapi, IRegistroGia 
    {
        
        private readonly IDapiStore _dapiStore;

        
        private readonly AlphaDapiZerosAEsquerda _inscricaoEstadual = new AlphaDapiZerosAEsquerda("InscricaoEstadual", 13, false);
        
        
        private readonly NumericoDataGiaSp _anoMesDia = new NumericoDataGiaSp("AnoMesDiaReferencia");

        
        /// <summary>
        /// Takes DataInicio, while _anoMesDia takes DataFinal.
        /// </summary>
        private readonly NumericoDia _diaInical = new NumericoDia("DiaInicialReferencia");


        
        private readonly NumericoCodigoIdentificacaoGiaSp _registro = new NumericoCodigoIdentificacaoGiaSp("registro", 5);

        
        private readonly NumericoGiaSp _baseSt = new NumericoGiaSp("baseSt", 15, true, true, 2);



        public Campo102(IDapiStore dapiStore)
            : base("10")
        {
            this._dapiStore = dapiStore;
            this.AddFields();
        }

        /// <summary>
        /// Adiciona os campos do registro.
        /// </summary>
        private void AddFields()
        {
            this.AddField(_inscricaoEstadual);
            this.AddField(_anoMesDia);
            this.AddField(_diaInical);
            this.AddField(_registro);
            this.AddField(_baseSt);
        }

        /// <summary>
        /// Junta os campos em uma linha e acrescenta na string do sped.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            // The filter runs before the sum, so outgoing movements it excludes add nothing to the
            // total.
            var movimentos = _dapiStore.ObterMovimentosSaidas().SomenteSaidasInternas().ToList();
            var entidade = _dapiStore.Entidade;

            // Accessing IE on a null Entidade throws here before any output.
            _inscricaoEstadual.Value = entidade.IE.NoSimbols();
            _anoMesDia.Value =   _dapiStore.DataFinal;
            _diaInical.Value = _dapiStore.DataInicio;
            // This code is what separates the line from Campo101, which uses the same field layout
            // and property.
            _registro.Value = "10200";
            // With no matching movements the sum is 0; values 50.00 and 25.50 give 75.50.
            _baseSt.Value = movimentos.Sum(c => c.ValorIcmsSt);
            AppendLine(stringBuilder);
        }
        
    }
}
