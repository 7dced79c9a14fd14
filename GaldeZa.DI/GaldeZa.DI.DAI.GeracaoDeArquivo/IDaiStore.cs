/*
 * Settings for the DAI file: the entity, person-type and head-office/branch indicators as plain
 * ints, and the DaiSpCadastro registration.
 */
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.DAI.GeracaoDeArquivo
{
    public interface IDaiStore
    {
        Entidade Entidade { get; set; }
        int IndPessoaJuridicaFisica { get; set; }
        int IndMatrizFilial { get; set; }
        DaiSpCadastro DaiSpCadastro { get; set; }
    }
}
