using System.Collections.Generic;
using GaldeZa.DI.DIME;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DIME.Settings
{
    /// <summary>
    /// Quadro 91 layout: quadro, then a 3-digit item code taken from Ativo, then a 17-position
    /// value with two decimals.
    /// </summary>
    public class Registro91 : RegistroDime, IRegistroMovimentoDime
    {
        private readonly IDimeStore _dimeStore;
        private readonly Alpha _quadro = new Alpha("quadro", 2, false, true, null);
        private readonly NumericoCodigoIdentificacao _item = new NumericoCodigoIdentificacao("item", 3, true);
        private readonly Numerico _valorTotal = new Numerico("ValorTotal", 17, false, false, scale: 2);

        /// <summary>
        /// "91" is passed to the base as the record type.
        /// </summary>
        public Registro91(IDimeStore dimeStore) : base("91")
        {
            _dimeStore = dimeStore;
            AddFields();
        }

        /// <summary>
        /// Fields are registered in quadro, item, value order. Changing the call order changes the
        /// order in which the base class receives them.
        /// </summary>
        private void AddFields()
        {
            AddField(_quadro);
            AddField(_item);
            AddField(_valorTotal);            
        }

        public override void Append(IStringBuilder stringBuilder)
        {
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
        }

        /// <summary>
        /// Account codes for the Ativo lines. They are the same codes the analysis report reads as
        /// CatCode strings in Reg.81 (110 through 199), so keep both in step when a code changes.
        /// Each value must fit the 3-digit item field.
        /// </summary>
        public enum Ativo
        {
            /// <summary>
            /// Ativo Circulante
            /// </summary>
            Circulante = 110,

            /// <summary>
            /// Disponibilidades
            /// </summary>
            Disponibilidades = 111,

            /// <summary>
            /// Contas a Receber Circulante
            /// </summary>
            ContasReceberCirculante = 113,

            /// <summary>
            /// Estoque de Mercadorias e Matérias-primas
            /// </summary>
            EstoqueMercadoriasMateriaPrima = 121,

            /// <summary>
            /// Outros Estoques
            /// </summary>
            OutrosEstoques = 123,

            /// <summary>
            /// Outras Contas de Ativo Circulante
            /// </summary>
            OutrasContasAtivoCirculante = 128,

            /// <summary>
            /// Realizável a Longo Prazo
            /// </summary>
            RealizavelLongoPrazo = 130,

            /// <summary>
            /// Contas a Receber Realizável
            /// </summary>
            ContasReceberRealizavel = 131,

            /// <summary>
            /// Outras Contas Realizável
            /// </summary>
            OutrasContasRealizavel = 148,

            /// <summary>
            /// Permanente
            /// </summary>
            Permanente = 150,

            /// <summary>
            /// Investimentos
            /// </summary>
            Investimentos = 151,

            /// <summary>
            /// Imobilizado
            /// </summary>
            Imobilizado = 155,

            /// <summary>
            /// Diferido
            /// </summary>
            Diferido = 157,

            /// <summary>
            /// Intangível
            /// </summary>
            Intangivel = 159,

            /// <summary>
            /// Total do Ativo
            /// </summary>
            TotalAtivo = 199
        };
    }
}
