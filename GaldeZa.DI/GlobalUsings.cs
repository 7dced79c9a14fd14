// Nomes que variam de arquivo para arquivo: cada um aponta para a classe que o contém.
global using TaxOne.Tipos;
global using TaxOne.Tipos.Log;
