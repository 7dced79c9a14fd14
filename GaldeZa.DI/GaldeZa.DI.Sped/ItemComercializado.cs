/*
 * Extends Item with CodigoItemPai and QtdUnidadeEstrutura, a decimal quantity.
 */
namespace GaldeZa.DI.Sped
{
    public class ItemComercializadoEstrutura : Item
    {
        public string CodigoItemPai { get; set; }
        public decimal QtdUnidadeEstrutura { get; set; }
    }
}
