/*
 * Builds a block whose Registros holds exactly two entries. The first is a type 00 master record,
 * built from a list of typed records. The second is a type 99 record. The whole block is assembled
 * in the constructor, so it is complete as soon as it exists. Every typed record and the master
 * record share the same parameter object. The typed records never go directly into Registros; they
 * are handed to the master record's constructor instead.
 */
using System.Collections.Generic;
using GaldeZa.DI.DmaBA.Settings;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DmaBA
{
    public class BlocoDmaBa : Bloco
    {
        public BlocoDmaBa(IParametroDmaBA parametroDmaBa)
        {
            // Registros must be created before AddRecords runs, because AddRecords adds to it.
            Registros = new List<IRegistro>();
            AddRecords(parametroDmaBa);
        }
        private void AddRecords(IParametroDmaBA parametroDmaBa)
        {
            // The list runs in ascending type order from 01 to 92, skipping 02–07, 23–29 and
            // 32–39. This order is the order the master record receives. Types 14 and 15 are the
            // only ones that take the parameter in their constructors.
            List<RegistroDmaBaWithDefaults> records = new List<RegistroDmaBaWithDefaults>()
            {
                new Tipo01_Itentificacao_Da_Empresa(),
                new Tipo08_Entradas_Por_UF(),
                new Tipo09_Saidas_Por_Uf(),
                new Tipo10_Entradas_Por_Operacao(),
                new Tipo11_Saidas_Por_Operacao(),
                new Tipo12_Estoque(),
                new Tipo13_Valores_Fiscais_Dedutiveis(),
                new Tipo14_Apuracao_De_Imposto(parametroDmaBa),
                new Tipo15_Apuracao_De_Imposto(parametroDmaBa),
                new Tipo16_Dados_Icms_St_Imp_Dif_ImpRec(),
                new Tipo17_Informacoes_Complementares(),
                new Tipo18_Dados_Valor_De_Compra(),
                new Tipo19_Dados_Credito_Fiscal_Acumulado(),
                new Tipo20_Dados_Credito_Fiscal_Acumulado(),
                new Tipo21_Identificacao_Responsavel_Pela_Declaracao(),
                new Tipo22_Identificacao_Responsavel_Pela_Declaracao(),
                new Tipo30_Cs_Dma_Entradas(),
                new Tipo31_Cs_Dma_Saidas(),
                new Tipo40_Entradas_Do_Estado(),
                new Tipo41_Entradas_Do_Estado(),
                new Tipo42_Entradas_Do_Estado(),
                new Tipo43_Entradas_Do_Estado(),
                new Tipo44_Entradas_Do_Estado(),
                new Tipo45_Entradas_Do_Estado(),
                new Tipo46_Entradas_Do_Estado(),
                new Tipo47_Entradas_Do_Estado(),
                new Tipo48_Entradas_Do_Estado(),
                new Tipo49_Entradas_Do_Estado(),
                new Tipo50_Entradas_De_Outras_UF(),
                new Tipo51_Entradas_De_Outras_UF(),
                new Tipo52_Entradas_De_Outras_UF(),
                new Tipo53_Entradas_De_Outras_UF(),
                new Tipo54_Entradas_De_Outras_UF(),
                new Tipo55_Entradas_De_Outras_UF(),
                new Tipo56_Entradas_De_Outras_UF(),
                new Tipo57_Entradas_De_Outras_UF(),
                new Tipo58_Entradas_De_Outras_UF(),
                new Tipo59_Entradas_De_Outras_UF(),
                new Tipo60_Entradas_Do_Exterior(),
                new Tipo61_Entradas_Do_Exterior(),
                new Tipo62_Entradas_Do_Exterior(),
                new Tipo63_Entradas_Do_Exterior(),
                new Tipo64_Entradas_Do_Exterior(),
                new Tipo65_Saidas_Para_Outras_UF(),
                new Tipo66_Saidas_Para_Estado(),
                new Tipo67_Saidas_Para_Estado(),
                new Tipo68_Saidas_Para_Estado(),
                new Tipo69_Saidas_Para_Estado(),
                new Tipo70_Saidas_Para_Estado(),
                new Tipo71_Saidas_Para_Estado(),
                new Tipo72_Saidas_Para_Estado(),
                new Tipo73_Saidas_Para_Estado(),
                new Tipo74_Saidas_Para_Estado(),
                new Tipo75_Saidas_Para_Estado(),
                new Tipo76_Saidas_Para_Outras_UF(),
                new Tipo77_Saidas_Para_Outras_UF(),
                new Tipo78_Saidas_Para_Outras_UF(),
                new Tipo79_Saidas_Para_Outras_UF(),
                new Tipo80_Saidas_Para_Outras_UF(),
                new Tipo81_Saidas_Para_Outras_UF(),
                new Tipo82_Saidas_Para_Outras_UF(),
                new Tipo83_Saidas_Para_Outras_UF(),
                new Tipo84_Saidas_Para_Outras_UF(),
                new Tipo85_Saidas_Para_Outras_UF(),
                new Tipo86_Saidas_Para_Outras_UF(),
                new Tipo87_Saidas_Para_Exterior(),
                new Tipo88_Saidas_Para_Exterior(),
                new Tipo89_Saidas_Para_Exterior(),
                new Tipo90_Saidas_Para_Exterior(),
                new Tipo91_Saidas_Para_Exterior(),
                new Tipo92_Saidas_Para_Exterior()
            };
            // The parameter is set on every record after construction, including types 14 and 15,
            // which already received it. Because of this, each record holds the same instance.
            records.ForEach(x => x.ParametroDmaBa = parametroDmaBa);
            // The master record goes in first and gets both the full list and the parameter.
            Registros.Add(new Tipo00_Registro_Mestre(records) { ParametroDmaBa = parametroDmaBa });
            // The type 99 record is added last, after the master, and is not given the parameter
            // object.
            Registros.Add(new Tipo99());
        }
    }
}
