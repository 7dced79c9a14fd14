/*
 * Builds the fixed sequence of DAC records from one shared parameter object. Most records receive
 * the parameter through their constructor. A group of ten records built on RegistroDacWithDefaults
 * gets it through a property and is handed to the Tipo21 record instead of being added to the list
 * directly.
 */
using System.Collections.Generic;
using GaldeZa.DI.DAC.Settings;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DAC.Registros
{
    public class BlocoDac : Bloco
    {
        public BlocoDac(IParametroDac parametroDac)
        {
            // Registros is created here, so the records below land in exactly the order they are
            // added: the three header records first and Tipo90 last.
            Registros = new List<IRegistro>();
            AddRecords(parametroDac);
        }

        private void AddRecords(IParametroDac parametroDac)
        {
            Registros.Add(new Tipo00_Cabecalho_Do_Arquivo(parametroDac));
            Registros.Add(new Tipo01_Endereco_De_Correio_Eletronico(parametroDac));
            Registros.Add(new Tipo10_Identificador_Da_Declaracao(parametroDac));

            var records = new List<RegistroDacWithDefaults>()
            {
                new Tipo22_Saidas_Mercadorias(),
                new Tipo23_Receitas_Saidas_Simplificadas(),
                new Tipo24_Saidas_Mercadorias(),
                new Tipo25_Entradas_Mercadorias(),
                new Tipo31_Apuracao_Do_Icms(),
                new Tipo32_Apuracao_Do_Icms(),
                new Tipo33_Detalhamento_Outros_Debitos_Outros_Creditos_Do_Icms(),
                new Tipo34_Transferencias_De_Credito(),
                new Tipo35_Apuracao_Icms_Simplificada(),
                new Tipo41_Obrigacoes_Fiscais_Apuradas()
            };

            // The parameter is assigned before Tipo21 is constructed, so the grouped records
            // already carry it when they are passed in.
            records.ForEach(c => c.ParametroDac = parametroDac);

            Registros.Add(new Tipo21_Entradas_Mercadorias(records) { ParametroDac = parametroDac });
            Registros.Add(new Tipo42_Obrigacoes_Fiscais_Pagas(parametroDac));
            Registros.Add(new Tipo44_Entradas_Interestaduais_ST_Sem_Caceal(parametroDac));
            Registros.Add(new Tipo45_Relatorio_De_Notas_Fiscais(parametroDac));
            Registros.Add(new Tipo63_Operacoes_Realizadas_Por_UF_Entradas(parametroDac));
            Registros.Add(new Tipo64_Operacoes_Realizadas_Por_UF_Saidas(parametroDac));
            Registros.Add(new Tipo65_Estoque_Balanco(parametroDac));
            Registros.Add(new Tipo66_Dados_Contabeis(parametroDac));
            // Tipo90 is built without the parameter object and is appended after every other
            // record.
            Registros.Add(new Tipo90_Totalizador_Da_Dac());
        }
    }
}
