/*
 * Loader for the 4.3.5 master service-invoice records and the 4.10.2 and 4.11.2 complementary exit
 * records for operations outside ICMS. Each method returns an IEnumerable, so a caller enumerating
 * twice should not assume the results are cached.
 */
using System.Collections.Generic;
using GaldeZa.DI.IN86.Dominio.Registros_4_10_ArquivosComplementaresPisCofins;
using GaldeZa.DI.IN86.Dominio.Registros_4_11_ArquivoComplPrevSocial;
using GaldeZa.DI.IN86.Dominio.Registros_4_3_DocumentosFiscais;

namespace GaldeZa.DI.IN86.Dominio
{
    public interface ICargaNotasFiscaisDeServicoEmitidasPJ
    {
        IEnumerable<Arquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ> ObterArquivoMestreNotasFiscaisServicoEmitidasPJ();
        IEnumerable<Arquivo_4_10_2_RegistroComplementarSaidaMercServNaoSujeitoIcms> ObterArquivos_4_10_2_ComplementaresRegistrosSaidasMercServNaoSujeitosIcms();
        IEnumerable<Arquivo_4_11_2_ComplementarRegistroSaidaServicosNaoSujeitosIcms> ObterArquivos_4_11_2_ComplementarRegistroSaidaServicosNaoSujeitosIcms();
    }
}
