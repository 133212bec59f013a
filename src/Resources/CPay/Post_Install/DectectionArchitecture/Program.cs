using System;
using System.IO;
using System.IO.Compression;
using System.Diagnostics;

namespace DectectionArchitecturePC
{

    class Program
    {

        public static void Main()
        {

            /// <summary>
            /// Ce programme détecte l'architecture PC : 32 bits ou 64 bits.
            /// Il peut aussi installer automatiquement la bonne version de PASRAU pour IFC.
            /// Nous voulons installer la bonne version de PASRAU pour IFC en fonction de la bonne architecture de PC.
            /// </summary>
            /// 

            // On voit si on trouve le bon dossier, si on ne l'a par trouvé peut-être que PASRAU pour IFC n'est par installé.
            string PASRAU_Found = "NON";
            string PathServeur = "";

            // The install folder's presence is the only sign PASRAU is already installed; if it
            // exists, nothing else runs.
            if (Directory.Exists(@"C:\ACLIENT\CPAY\PASRAU\PASRAU") == true)
            {
                PASRAU_Found = "OUI";
            }

            // Dans le if d'apres on teste l'architecture du PC et on installer le bon fichier.
            if (PASRAU_Found == "NON")
            {
                // Recuperation du chemin du dossier ou se trouvent les fichiers d'installation de PASRAU pour IFC.
                string[] Lines_Liaison_Ini = File.ReadAllLines(@"C:\ACLIENT\CPAY\Liaison.ini");
                foreach (string ITEM in Lines_Liaison_Ini)
                {
                    string[] Line_Parse;
                    Line_Parse = ITEM.Split('=');
                    // Keys match exactly and case-sensitively, and only the first
                    // LOCALISATION_SERVEUR line is used.
                    if (Line_Parse[0] == "LOCALISATION_SERVEUR")
                    {
                        PathServeur = Line_Parse[1];
                        break;
                    }
                }

                string CPU_Architecture = "";
                // Demarrage du process :
                ProcessStartInfo StartInfo = new ProcessStartInfo("java", "-d64 -version");
                StartInfo.RedirectStandardOutput = true;
                StartInfo.RedirectStandardError = true;
                StartInfo.UseShellExecute = false;
                StartInfo.CreateNoWindow = true;

                Process ExeProcess = new Process();
                ExeProcess.StartInfo = StartInfo;

                try
                {
                    ExeProcess.Start();
                    
                    // With no stderr output this is null, and the Split below throws into the
                    // outer catch.
                    CPU_Architecture = ExeProcess.StandardError.ReadLine();

                    string[] CPU_Architecture_Parse = CPU_Architecture.Split(':');
                    // Any first line not beginning with "Error" selects the 64-bit archive.
                    if (CPU_Architecture_Parse[0] == "Error")
                    {
                        try
                        {
                            ZipFile.ExtractToDirectory(PathServeur + @"\Pasrau32.zip", @"C:\ACLIENT\CPAY\PASRAU\PASRAU");
                        }
                        catch (Exception Error)
                        {
                            throw Error;   
                        }
                    }
                    else
                    {
                        try
                        {
                            ZipFile.ExtractToDirectory(PathServeur + @"\Pasrau64.zip", @"C:\ACLIENT\CPAY\PASRAU\PASRAU");
                        }
                        catch (Exception Error)
                        {

                            throw Error;
                        }
                    }
                }
                catch (Exception)
                {
                    // Every failure reaches this message, including extraction errors rethrown
                    // above.
                    Console.WriteLine("Appelez le service technique au 01.00.00.00.00 et demander l'installation de java.");
                    Console.ReadLine();
                }
            }

        }

    }

}
