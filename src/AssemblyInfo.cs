using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// Obecné informace o sestavení jsou řízeny následující
// sadou atributů. Změnou hodnot těchto atributů upravíte
// informace přidružené k sestavení.
[assembly: AssemblyTitle("0448_MS_LPT_PCPLUS_2.03.2")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("")]
[assembly: AssemblyProduct("0448_MS_LPT_PCPLUS_2.03.2")]
[assembly: AssemblyCopyright("")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// Nastavení ComVisible na hodnotu false způsobí, že typy v tomto sestavení nejsou
// viditelné pro komponenty modelu COM.  Pokud potřebujete přistupovat k typu v tomto sestavení z
// modelu COM, nastavte u tohoto typu atribut ComVisible na hodnotu true.
[assembly: ComVisible(true)]

// Pokud je tento projekt zpřístupněný externě pro model Model COM, následující GUID slouží
// jako ID pro typovou knihovnu.
[assembly: Guid("6b6077fa-177b-6bdb-93ac-ada62c98b0c4")]

// Informace o verzi sestavení se skládá z následujících čtyř hodnot:
//
//      Verze hlavní
//      Vedlejší verze
//      Číslo sestavení
//      Revize
//
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]

// The tests call ModuleUninitializer, which is internal.
[assembly: InternalsVisibleTo("mach_plugin.Tests")]
