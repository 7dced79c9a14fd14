// Nomes que variam de arquivo para arquivo: cada um aponta para a classe que o contém.
global using DBGaldeZa = GaldeZa.DI.DBTaxOne;
global using GaldeZaStoredProcedure = GaldeZa.DI.TaxOneStoredProcedure;
global using GaldeZaTabelaTemporaria = GaldeZa.DI.TaxOneTabelaTemporaria;
