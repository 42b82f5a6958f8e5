/*
 * Holds a fixed lookup table of 249 country records, each pairing an uppercase two-letter code
 * with its slot number and with names in German, English and French. The array is built once, the
 * first time the static Table property is read, by a factory wrapped in a Lazy, and every later
 * read returns that same array. Entries are stored in strictly ascending ordinal order of their
 * codes, and each record's Index equals its slot, so Table[r.Index] is r for every record r.
 * Records are plain objects with public setters, and all callers share the one array and its
 * records.
 */
using System;

namespace SellaVia.SoftReg.Auto.Class
{
    #region ISO3166
    /// <summary>
    /// ISO 3166 Table
    /// </summary>
    [Serializable]
    public class ISO3166
    {
        #region private data
        #region Table
        /// <summary>
        /// Wraps the factory so the table costs nothing until Table is first read. The
        /// single-argument Lazy constructor uses the thread-safe execution-and-publication mode. If
        /// several threads read Table at once, one runs CreateTable while the others wait, and all
        /// of them get the same array. If CreateTable throws, for example because an entry is
        /// written past the array's end, Lazy caches that exception. Every later read of Table then
        /// rethrows it for the life of the process, so a bad edit below stops the whole table from
        /// loading, not just one entry.
        /// </summary>
        static System.Lazy<ISO3166[]> m_table = new System.Lazy<global::SellaVia.SoftReg.Auto.Class.ISO3166[]>(CreateTable);
        /// <summary>
        /// Builds the table with a run of literal assignments and returns it. It is only reached
        /// through the Lazy field, so under that field's mode it runs at most once per process.
        /// Each record is made with an object initializer that sets all five properties, so every
        /// code and name is a non-null literal. The method reads no input and no other state, so
        /// its result depends only on the literals below. Any change to an entry takes effect only
        /// after a restart, because the built array is never rebuilt.
        /// </summary>
        static ISO3166[] CreateTable()
        {
            // The length 249 must equal the number of assignments that follow, which fill slots 0
            // through 248. Adding an entry without raising this number makes the new assignment
            // throw IndexOutOfRangeException inside the factory, which the Lazy field then caches.
            // Raising the number without adding an entry leaves a null slot at the end. Any caller
            // that loops over Table.Length and reads a property of that slot would then get a
            // NullReferenceException.
            ISO3166[] temp = new ISO3166[249];
            // Each entry repeats its slot number in Index, so code that holds only a record can
            // find its position without searching: Table[0].Index is 0 and Table[248].Index is
            // 248. Entries ascend by TwoLetterCode from AD here to ZW in the last slot. Putting a
            // new code in its sorted place means shifting every later slot and raising its Index
            // by one. If that is not done, the Index-equals-slot rule and the sorted order both
            // break.
            temp[0] = new ISO3166() { TwoLetterCode = "AD", Index = 0, Country_DE = "Andorra", Country_EN = "Andorra", Country_FR = "Andorre" };
            temp[1] = new ISO3166() { TwoLetterCode = "AE", Index = 1, Country_DE = "Vereinigte Arabische Emirate", Country_EN = "United Arab Emirates", Country_FR = "Émirats Arabes Unis" };
            temp[2] = new ISO3166() { TwoLetterCode = "AF", Index = 2, Country_DE = "Afghanistan", Country_EN = "Afghanistan", Country_FR = "Afghanistan" };
            temp[3] = new ISO3166() { TwoLetterCode = "AG", Index = 3, Country_DE = "Antigua und Barbuda", Country_EN = "Antigua and Barbuda", Country_FR = "Antigua-et-Barbuda" };
            temp[4] = new ISO3166() { TwoLetterCode = "AI", Index = 4, Country_DE = "Anguilla", Country_EN = "Anguilla", Country_FR = "Anguilla" };
            temp[5] = new ISO3166() { TwoLetterCode = "AL", Index = 5, Country_DE = "Albanien", Country_EN = "Albania", Country_FR = "Albanie" };
            temp[6] = new ISO3166() { TwoLetterCode = "AM", Index = 6, Country_DE = "Armenien", Country_EN = "Armenia", Country_FR = "Arménie" };
            temp[7] = new ISO3166() { TwoLetterCode = "AO", Index = 7, Country_DE = "Angola", Country_EN = "Angola", Country_FR = "Angola" };
            temp[8] = new ISO3166() { TwoLetterCode = "AQ", Index = 8, Country_DE = "Antarktika", Country_EN = "Antarctica", Country_FR = "Antarctique" };
            temp[9] = new ISO3166() { TwoLetterCode = "AR", Index = 9, Country_DE = "Argentinien", Country_EN = "Argentina", Country_FR = "Argentine" };
            temp[10] = new ISO3166() { TwoLetterCode = "AS", Index = 10, Country_DE = "Amerikanisch-Samoa", Country_EN = "American Samoa", Country_FR = "Samoa Américaines" };
            temp[11] = new ISO3166() { TwoLetterCode = "AT", Index = 11, Country_DE = "Österreich", Country_EN = "Austria", Country_FR = "Autriche" };
            temp[12] = new ISO3166() { TwoLetterCode = "AU", Index = 12, Country_DE = "Australien", Country_EN = "Australia", Country_FR = "Australie" };
            temp[13] = new ISO3166() { TwoLetterCode = "AW", Index = 13, Country_DE = "Aruba", Country_EN = "Aruba", Country_FR = "Aruba" };
            // Several names contain non-ASCII letters such as Å and Î, in all three columns. The
            // source file's encoding must keep these characters as they are. A mis-read encoding
            // would change the string literals themselves, and exact comparisons against them
            // would then fail at run time.
            temp[14] = new ISO3166() { TwoLetterCode = "AX", Index = 14, Country_DE = "Åland", Country_EN = "Åland Islands", Country_FR = "Åland, Îles" };
            temp[15] = new ISO3166() { TwoLetterCode = "AZ", Index = 15, Country_DE = "Aserbaidschan", Country_EN = "Azerbaijan", Country_FR = "Azerbaïdjan" };
            temp[16] = new ISO3166() { TwoLetterCode = "BA", Index = 16, Country_DE = "Bosnien und Herzegowina", Country_EN = "Bosnia and Herzegovina", Country_FR = "Bosnie-Herzégovine" };
            temp[17] = new ISO3166() { TwoLetterCode = "BB", Index = 17, Country_DE = "Barbados", Country_EN = "Barbados", Country_FR = "Barbade" };
            // The English and French columns often hold the same text, as here, but there is no
            // rule that they match. Code that needs a French name must read Country_FR and not
            // fall back to Country_EN on the guess that they are equal. For example, the two
            // differ for the Belgium entry in the next slot.
            temp[18] = new ISO3166() { TwoLetterCode = "BD", Index = 18, Country_DE = "Bangladesch", Country_EN = "Bangladesh", Country_FR = "Bangladesh" };
            temp[19] = new ISO3166() { TwoLetterCode = "BE", Index = 19, Country_DE = "Belgien", Country_EN = "Belgium", Country_FR = "Belgique" };
            temp[20] = new ISO3166() { TwoLetterCode = "BF", Index = 20, Country_DE = "Burkina Faso", Country_EN = "Burkina Faso", Country_FR = "Burkina Faso" };
            temp[21] = new ISO3166() { TwoLetterCode = "BG", Index = 21, Country_DE = "Bulgarien", Country_EN = "Bulgaria", Country_FR = "Bulgarie" };
            temp[22] = new ISO3166() { TwoLetterCode = "BH", Index = 22, Country_DE = "Bahrain", Country_EN = "Bahrain", Country_FR = "Bahreïn" };
            temp[23] = new ISO3166() { TwoLetterCode = "BI", Index = 23, Country_DE = "Burundi", Country_EN = "Burundi", Country_FR = "Burundi" };
            temp[24] = new ISO3166() { TwoLetterCode = "BJ", Index = 24, Country_DE = "Benin", Country_EN = "Benin", Country_FR = "Bénin" };
            // Accented letters also appear in the English column, as here, not only in the German
            // and French ones. So an ASCII-only check or normalisation on Country_EN would change
            // or reject some stored values.
            temp[25] = new ISO3166() { TwoLetterCode = "BL", Index = 25, Country_DE = "Saint-Barthélemy", Country_EN = "Saint Barthélemy", Country_FR = "Saint-Barthélemy" };
            temp[26] = new ISO3166() { TwoLetterCode = "BM", Index = 26, Country_DE = "Bermuda", Country_EN = "Bermuda", Country_FR = "Bermudes" };
            temp[27] = new ISO3166() { TwoLetterCode = "BN", Index = 27, Country_DE = "Brunei Darussalam", Country_EN = "Brunei Darussalam", Country_FR = "Brunei Darussalam" };
            // The English and French columns sometimes use an inverted "Name, Qualifier" form, as
            // here, while the German column holds a short name. A name written in one column's
            // style does not match the form used in another. Exact matching against any column has
            // to use the text exactly as it is stored.
            temp[28] = new ISO3166() { TwoLetterCode = "BO", Index = 28, Country_DE = "Bolivien", Country_EN = "Bolivia, Plurinational State of", Country_FR = "Bolivie, L'état Plurinational de" };
            temp[29] = new ISO3166() { TwoLetterCode = "BQ", Index = 29, Country_DE = "Bonaire, Sint Eustatius und Saba (Niederlande)", Country_EN = "Bonaire, Sint Eustatius and Saba", Country_FR = "Bonaire, Saint-Eustache et Saba" };
            temp[30] = new ISO3166() { TwoLetterCode = "BR", Index = 30, Country_DE = "Brasilien", Country_EN = "Brazil", Country_FR = "Brésil" };
            temp[31] = new ISO3166() { TwoLetterCode = "BS", Index = 31, Country_DE = "Bahamas", Country_EN = "Bahamas", Country_FR = "Bahamas" };
            temp[32] = new ISO3166() { TwoLetterCode = "BT", Index = 32, Country_DE = "Bhutan", Country_EN = "Bhutan", Country_FR = "Bhoutan" };
            temp[33] = new ISO3166() { TwoLetterCode = "BV", Index = 33, Country_DE = "Bouvetinsel", Country_EN = "Bouvet Island", Country_FR = "Bouvet, Île" };
            temp[34] = new ISO3166() { TwoLetterCode = "BW", Index = 34, Country_DE = "Botswana", Country_EN = "Botswana", Country_FR = "Botswana" };
            // The German column sometimes adds a second name in brackets, as here, so Country_DE
            // can be longer than the English name. Any display width, or any test for equality
            // with user input, built on Country_DE has to allow for these bracketed parts. A user
            // typing only "Belarus" matches this entry's English column exactly, but not its
            // German one.
            temp[35] = new ISO3166() { TwoLetterCode = "BY", Index = 35, Country_DE = "Belarus (Weißrussland)", Country_EN = "Belarus", Country_FR = "Bélarus" };
            temp[36] = new ISO3166() { TwoLetterCode = "BZ", Index = 36, Country_DE = "Belize", Country_EN = "Belize", Country_FR = "Belize" };
            temp[37] = new ISO3166() { TwoLetterCode = "CA", Index = 37, Country_DE = "Kanada", Country_EN = "Canada", Country_FR = "Canada" };
            temp[38] = new ISO3166() { TwoLetterCode = "CC", Index = 38, Country_DE = "Kokosinseln", Country_EN = "Cocos (Keeling) Islands", Country_FR = "Cocos (Keling), Îles" };
            temp[39] = new ISO3166() { TwoLetterCode = "CD", Index = 39, Country_DE = "Kongo, Demokratische Republik (ehem. Zaire)", Country_EN = "Congo, The Democratic Republic of the", Country_FR = "Congo, La République Démocratique du" };
            temp[40] = new ISO3166() { TwoLetterCode = "CF", Index = 40, Country_DE = "Zentralafrikanische Republik", Country_EN = "Central African Republic", Country_FR = "Centrafricaine, République" };
            // The English name "Congo" here is a prefix of the English name in slot 39. A
            // StartsWith or Contains search for "Congo" on Country_EN therefore returns both slots
            // 39 and 41. An exact match on the code, CG or CD, is the only way to pick exactly
            // one.
            temp[41] = new ISO3166() { TwoLetterCode = "CG", Index = 41, Country_DE = "Republik Kongo", Country_EN = "Congo", Country_FR = "Congo" };
            temp[42] = new ISO3166() { TwoLetterCode = "CH", Index = 42, Country_DE = "Schweiz (Helvetica)", Country_EN = "Switzerland", Country_FR = "Suisse" };
            // Names can contain apostrophes, as in all three columns here. Any text that wraps a
            // Country_* value in single quotes, such as a hand-built query or script, has to
            // escape these values, or the quoting ends early at the apostrophe.
            temp[43] = new ISO3166() { TwoLetterCode = "CI", Index = 43, Country_DE = "Côte d'Ivoire (Elfenbeinküste)", Country_EN = "Côte d'Ivoire", Country_FR = "Côte d'Ivoire" };
            temp[44] = new ISO3166() { TwoLetterCode = "CK", Index = 44, Country_DE = "Cookinseln", Country_EN = "Cook Islands", Country_FR = "Cook, Îles" };
            temp[45] = new ISO3166() { TwoLetterCode = "CL", Index = 45, Country_DE = "Chile", Country_EN = "Chile", Country_FR = "Chili" };
            temp[46] = new ISO3166() { TwoLetterCode = "CM", Index = 46, Country_DE = "Kamerun", Country_EN = "Cameroon", Country_FR = "Cameroun" };
            temp[47] = new ISO3166() { TwoLetterCode = "CN", Index = 47, Country_DE = "China, Volksrepublik", Country_EN = "China", Country_FR = "Chine" };
            temp[48] = new ISO3166() { TwoLetterCode = "CO", Index = 48, Country_DE = "Kolumbien", Country_EN = "Colombia", Country_FR = "Colombie" };
            temp[49] = new ISO3166() { TwoLetterCode = "CR", Index = 49, Country_DE = "Costa Rica", Country_EN = "Costa Rica", Country_FR = "Costa Rica" };
            temp[50] = new ISO3166() { TwoLetterCode = "CU", Index = 50, Country_DE = "Kuba", Country_EN = "Cuba", Country_FR = "Cuba" };
            temp[51] = new ISO3166() { TwoLetterCode = "CV", Index = 51, Country_DE = "Kap Verde", Country_EN = "Cape Verde", Country_FR = "Cap-Vert" };
            temp[52] = new ISO3166() { TwoLetterCode = "CW", Index = 52, Country_DE = "Curaçao", Country_EN = "Curaçao", Country_FR = "Curaçao" };
            temp[53] = new ISO3166() { TwoLetterCode = "CX", Index = 53, Country_DE = "Weihnachtsinsel", Country_EN = "Christmas Island", Country_FR = "Christmas, Île" };
            temp[54] = new ISO3166() { TwoLetterCode = "CY", Index = 54, Country_DE = "Zypern", Country_EN = "Cyprus", Country_FR = "Chypre" };
            temp[55] = new ISO3166() { TwoLetterCode = "CZ", Index = 55, Country_DE = "Tschechische Republik", Country_EN = "Czech Republic", Country_FR = "Tchèque, République" };
            // Slot order follows the code, not any name column, so the German names are not in
            // alphabetical order. Deutschland (DE, slot 56) comes right after Tschechische
            // Republik (CZ, slot 55) and before Dschibuti (DJ, slot 57). A list meant to show
            // names in alphabetical order in one language must be sorted by that column. It also
            // needs a culture-aware comparer if letters such as Ä or Ö should sort next to A and
            // O.
            temp[56] = new ISO3166() { TwoLetterCode = "DE", Index = 56, Country_DE = "Deutschland", Country_EN = "Germany", Country_FR = "Allemagne" };
            temp[57] = new ISO3166() { TwoLetterCode = "DJ", Index = 57, Country_DE = "Dschibuti", Country_EN = "Djibouti", Country_FR = "Djibouti" };
            temp[58] = new ISO3166() { TwoLetterCode = "DK", Index = 58, Country_DE = "Dänemark", Country_EN = "Denmark", Country_FR = "Danemark" };
            temp[59] = new ISO3166() { TwoLetterCode = "DM", Index = 59, Country_DE = "Dominica", Country_EN = "Dominica", Country_FR = "Dominique" };
            temp[60] = new ISO3166() { TwoLetterCode = "DO", Index = 60, Country_DE = "Dominikanische Republik", Country_EN = "Dominican Republic", Country_FR = "Dominicaine, République" };
            temp[61] = new ISO3166() { TwoLetterCode = "DZ", Index = 61, Country_DE = "Algerien", Country_EN = "Algeria", Country_FR = "Algérie" };
            temp[62] = new ISO3166() { TwoLetterCode = "EC", Index = 62, Country_DE = "Ecuador", Country_EN = "Ecuador", Country_FR = "Équateur" };
            temp[63] = new ISO3166() { TwoLetterCode = "EE", Index = 63, Country_DE = "Estland", Country_EN = "Estonia", Country_FR = "Estonie" };
            // Under ordinal comparison, an uppercase Ä (U+00C4) sorts after every unaccented
            // capital letter, which end at Z (U+005A). So an ordinal sort of Country_DE puts
            // Ägypten after Zypern. A German culture comparison places it among the names that
            // begin with A.
            temp[64] = new ISO3166() { TwoLetterCode = "EG", Index = 64, Country_DE = "Ägypten", Country_EN = "Egypt", Country_FR = "Égypte" };
            temp[65] = new ISO3166() { TwoLetterCode = "EH", Index = 65, Country_DE = "Westsahara", Country_EN = "Western Sahara", Country_FR = "Sahara Occidental" };
            temp[66] = new ISO3166() { TwoLetterCode = "ER", Index = 66, Country_DE = "Eritrea", Country_EN = "Eritrea", Country_FR = "Érythrée" };
            temp[67] = new ISO3166() { TwoLetterCode = "ES", Index = 67, Country_DE = "Spanien", Country_EN = "Spain", Country_FR = "Espagne" };
            temp[68] = new ISO3166() { TwoLetterCode = "ET", Index = 68, Country_DE = "Äthiopien", Country_EN = "Ethiopia", Country_FR = "Éthiopie" };
            temp[69] = new ISO3166() { TwoLetterCode = "FI", Index = 69, Country_DE = "Finnland", Country_EN = "Finland", Country_FR = "Finlande" };
            temp[70] = new ISO3166() { TwoLetterCode = "FJ", Index = 70, Country_DE = "Fidschi", Country_EN = "Fiji", Country_FR = "Fidji" };
            temp[71] = new ISO3166() { TwoLetterCode = "FK", Index = 71, Country_DE = "Falklandinseln", Country_EN = "Falkland Islands (Malvinas)", Country_FR = "Falkland, Îles (Malvinas)" };
            temp[72] = new ISO3166() { TwoLetterCode = "FM", Index = 72, Country_DE = "Mikronesien", Country_EN = "Micronesia, Federated States of", Country_FR = "Micronésie, États Fédérés de" };
            temp[73] = new ISO3166() { TwoLetterCode = "FO", Index = 73, Country_DE = "Färöer", Country_EN = "Faroe Islands", Country_FR = "Féroé, Îles" };
            temp[74] = new ISO3166() { TwoLetterCode = "FR", Index = 74, Country_DE = "Frankreich", Country_EN = "France", Country_FR = "France" };
            temp[75] = new ISO3166() { TwoLetterCode = "GA", Index = 75, Country_DE = "Gabun", Country_EN = "Gabon", Country_FR = "Gabon" };
            temp[76] = new ISO3166() { TwoLetterCode = "GB", Index = 76, Country_DE = "Vereinigtes Königreich Großbritannien und Nordirland", Country_EN = "United Kingdom", Country_FR = "Royaume-Uni" };
            temp[77] = new ISO3166() { TwoLetterCode = "GD", Index = 77, Country_DE = "Grenada", Country_EN = "Grenada", Country_FR = "Grenade" };
            temp[78] = new ISO3166() { TwoLetterCode = "GE", Index = 78, Country_DE = "Georgien", Country_EN = "Georgia", Country_FR = "Géorgie" };
            temp[79] = new ISO3166() { TwoLetterCode = "GF", Index = 79, Country_DE = "Französisch-Guayana", Country_EN = "French Guiana", Country_FR = "Guyane Française" };
            // The bracketed German addition here also appears word for word on the Jersey entry in
            // slot 110. A Contains search for "Kanalinsel" on Country_DE therefore returns slots
            // 80 and 110, even though the English names share no such word.
            temp[80] = new ISO3166() { TwoLetterCode = "GG", Index = 80, Country_DE = "Guernsey (Kanalinsel)", Country_EN = "Guernsey", Country_FR = "Guernesey" };
            temp[81] = new ISO3166() { TwoLetterCode = "GH", Index = 81, Country_DE = "Ghana", Country_EN = "Ghana", Country_FR = "Ghana" };
            temp[82] = new ISO3166() { TwoLetterCode = "GI", Index = 82, Country_DE = "Gibraltar", Country_EN = "Gibraltar", Country_FR = "Gibraltar" };
            temp[83] = new ISO3166() { TwoLetterCode = "GL", Index = 83, Country_DE = "Grönland", Country_EN = "Greenland", Country_FR = "Groenland" };
            temp[84] = new ISO3166() { TwoLetterCode = "GM", Index = 84, Country_DE = "Gambia", Country_EN = "Gambia", Country_FR = "Gambie" };
            // Substring searches on names can return more than the entry meant. A Contains search
            // for "Guinea" on Country_EN returns slots 85 (Guinea), 87 (Equatorial Guinea), 92
            // (Guinea-Bissau) and 175 (Papua New Guinea). Only an exact match on Country_EN, or a
            // match on the code GN, picks this slot alone.
            temp[85] = new ISO3166() { TwoLetterCode = "GN", Index = 85, Country_DE = "Guinea", Country_EN = "Guinea", Country_FR = "Guinée" };
            temp[86] = new ISO3166() { TwoLetterCode = "GP", Index = 86, Country_DE = "Guadeloupe", Country_EN = "Guadeloupe", Country_FR = "Guadeloupe" };
            temp[87] = new ISO3166() { TwoLetterCode = "GQ", Index = 87, Country_DE = "Äquatorialguinea", Country_EN = "Equatorial Guinea", Country_FR = "Guinée équatoriale" };
            temp[88] = new ISO3166() { TwoLetterCode = "GR", Index = 88, Country_DE = "Griechenland", Country_EN = "Greece", Country_FR = "Grèce" };
            temp[89] = new ISO3166() { TwoLetterCode = "GS", Index = 89, Country_DE = "Südgeorgien und die Südlichen Sandwichinseln", Country_EN = "South Georgia and the South Sandwich Islands", Country_FR = "Géorgie du Sud-et-les Îles Sandwich du Sud" };
            temp[90] = new ISO3166() { TwoLetterCode = "GT", Index = 90, Country_DE = "Guatemala", Country_EN = "Guatemala", Country_FR = "Guatemala" };
            temp[91] = new ISO3166() { TwoLetterCode = "GU", Index = 91, Country_DE = "Guam", Country_EN = "Guam", Country_FR = "Guam" };
            temp[92] = new ISO3166() { TwoLetterCode = "GW", Index = 92, Country_DE = "Guinea-Bissau", Country_EN = "Guinea-Bissau", Country_FR = "Guinée-Bissau" };
            temp[93] = new ISO3166() { TwoLetterCode = "GY", Index = 93, Country_DE = "Guyana", Country_EN = "Guyana", Country_FR = "Guyana" };
            temp[94] = new ISO3166() { TwoLetterCode = "HK", Index = 94, Country_DE = "Hongkong", Country_EN = "Hong Kong", Country_FR = "Hong Kong" };
            temp[95] = new ISO3166() { TwoLetterCode = "HM", Index = 95, Country_DE = "Heard und McDonaldinseln", Country_EN = "Heard Island and McDonald Islands", Country_FR = "Heard-et-Îles MacDonald, Île" };
            temp[96] = new ISO3166() { TwoLetterCode = "HN", Index = 96, Country_DE = "Honduras", Country_EN = "Honduras", Country_FR = "Honduras" };
            temp[97] = new ISO3166() { TwoLetterCode = "HR", Index = 97, Country_DE = "Kroatien", Country_EN = "Croatia", Country_FR = "Croatie" };
            temp[98] = new ISO3166() { TwoLetterCode = "HT", Index = 98, Country_DE = "Haiti", Country_EN = "Haiti", Country_FR = "Haïti" };
            temp[99] = new ISO3166() { TwoLetterCode = "HU", Index = 99, Country_DE = "Ungarn", Country_EN = "Hungary", Country_FR = "Hongrie" };
            temp[100] = new ISO3166() { TwoLetterCode = "ID", Index = 100, Country_DE = "Indonesien", Country_EN = "Indonesia", Country_FR = "Indonésie" };
            temp[101] = new ISO3166() { TwoLetterCode = "IE", Index = 101, Country_DE = "Irland", Country_EN = "Ireland", Country_FR = "Irlande" };
            temp[102] = new ISO3166() { TwoLetterCode = "IL", Index = 102, Country_DE = "Israel", Country_EN = "Israel", Country_FR = "Israël" };
            temp[103] = new ISO3166() { TwoLetterCode = "IM", Index = 103, Country_DE = "Insel Man", Country_EN = "Isle of Man", Country_FR = "Île de Man" };
            temp[104] = new ISO3166() { TwoLetterCode = "IN", Index = 104, Country_DE = "Indien", Country_EN = "India", Country_FR = "Inde" };
            temp[105] = new ISO3166() { TwoLetterCode = "IO", Index = 105, Country_DE = "Britisches Territorium im Indischen Ozean", Country_EN = "British Indian Ocean Territory", Country_FR = "Océan Indien, Territoire britannique de l'" };
            temp[106] = new ISO3166() { TwoLetterCode = "IQ", Index = 106, Country_DE = "Irak", Country_EN = "Iraq", Country_FR = "Iraq" };
            // The French name here ends with an apostrophe, and the English one ends with "of".
            // The English and French text is shaped to be read after the inverted comma, not as a
            // running phrase. Joining the two parts back together needs special handling for each
            // entry, which no code in this class provides.
            temp[107] = new ISO3166() { TwoLetterCode = "IR", Index = 107, Country_DE = "Iran, Islamische Republik", Country_EN = "Iran, Islamic Republic of", Country_FR = "Iran, République islamique d'" };
            temp[108] = new ISO3166() { TwoLetterCode = "IS", Index = 108, Country_DE = "Island", Country_EN = "Iceland", Country_FR = "Islande" };
            temp[109] = new ISO3166() { TwoLetterCode = "IT", Index = 109, Country_DE = "Italien", Country_EN = "Italy", Country_FR = "Italie" };
            temp[110] = new ISO3166() { TwoLetterCode = "JE", Index = 110, Country_DE = "Jersey (Kanalinsel)", Country_EN = "Jersey", Country_FR = "Jersey" };
            temp[111] = new ISO3166() { TwoLetterCode = "JM", Index = 111, Country_DE = "Jamaika", Country_EN = "Jamaica", Country_FR = "Jamaïque" };
            temp[112] = new ISO3166() { TwoLetterCode = "JO", Index = 112, Country_DE = "Jordanien", Country_EN = "Jordan", Country_FR = "Jordanie" };
            temp[113] = new ISO3166() { TwoLetterCode = "JP", Index = 113, Country_DE = "Japan", Country_EN = "Japan", Country_FR = "Japon" };
            temp[114] = new ISO3166() { TwoLetterCode = "KE", Index = 114, Country_DE = "Kenia", Country_EN = "Kenya", Country_FR = "Kenya" };
            temp[115] = new ISO3166() { TwoLetterCode = "KG", Index = 115, Country_DE = "Kirgisistan", Country_EN = "Kyrgyzstan", Country_FR = "Kirghizistan" };
            temp[116] = new ISO3166() { TwoLetterCode = "KH", Index = 116, Country_DE = "Kambodscha", Country_EN = "Cambodia", Country_FR = "Cambodge" };
            temp[117] = new ISO3166() { TwoLetterCode = "KI", Index = 117, Country_DE = "Kiribati", Country_EN = "Kiribati", Country_FR = "Kiribati" };
            temp[118] = new ISO3166() { TwoLetterCode = "KM", Index = 118, Country_DE = "Komoren", Country_EN = "Comoros", Country_FR = "Comores" };
            temp[119] = new ISO3166() { TwoLetterCode = "KN", Index = 119, Country_DE = "St. Kitts und Nevis", Country_EN = "Saint Kitts and Nevis", Country_FR = "Saint-Kitts-et-Nevis" };
            temp[120] = new ISO3166() { TwoLetterCode = "KP", Index = 120, Country_DE = "Korea, Demokratische Volksrepublik (Nordkorea)", Country_EN = "Korea, Democratic People's Republic of", Country_FR = "Corée, République Populaire Démocratique de" };
            // Codes are stored in uppercase. An ordinal comparison of "kr" with "KR" fails, so
            // input in lowercase or mixed case must be uppercased with ToUpperInvariant, or
            // compared with StringComparison.OrdinalIgnoreCase, before lookup. The two Korea
            // entries, in this slot and the one before it, share the prefix "Korea, " in English.
            // A name-prefix search returns both of them.
            temp[121] = new ISO3166() { TwoLetterCode = "KR", Index = 121, Country_DE = "Korea, Republik (Südkorea)", Country_EN = "Korea, Republic of", Country_FR = "Corée, République de" };
            temp[122] = new ISO3166() { TwoLetterCode = "KW", Index = 122, Country_DE = "Kuwait", Country_EN = "Kuwait", Country_FR = "Koweït" };
            temp[123] = new ISO3166() { TwoLetterCode = "KY", Index = 123, Country_DE = "Kaimaninseln", Country_EN = "Cayman Islands", Country_FR = "Caïmans, Îles" };
            // Because the codes strictly ascend, a binary search over TwoLetterCode with ordinal
            // comparison needs at most eight probes over 249 slots. This slot, 124, is the first
            // midpoint of 0 to 248. A search for DE goes as follows. Slot 124 holds KZ, which is
            // larger, so the range becomes 0 to 123. Slot 61 holds DZ, so 0 to 60. Slot 30 holds
            // BR, which is smaller, so 31 to 60. Then slot 45 holds CL, giving 46 to 60. Slot 53
            // holds CX, giving 54 to 60. Slot 57 holds DJ, giving 54 to 56. Slot 55 holds CZ,
            // giving 56. Slot 56 matches.
            temp[124] = new ISO3166() { TwoLetterCode = "KZ", Index = 124, Country_DE = "Kasachstan", Country_EN = "Kazakhstan", Country_FR = "Kazakhstan" };
            temp[125] = new ISO3166() { TwoLetterCode = "LA", Index = 125, Country_DE = "Laos, Demokratische Volksrepublik", Country_EN = "Lao People's Democratic Republic", Country_FR = "Lao, République Démocratique Populaire" };
            temp[126] = new ISO3166() { TwoLetterCode = "LB", Index = 126, Country_DE = "Libanon", Country_EN = "Lebanon", Country_FR = "Liban" };
            temp[127] = new ISO3166() { TwoLetterCode = "LC", Index = 127, Country_DE = "St. Lucia", Country_EN = "Saint Lucia", Country_FR = "Sainte-Lucie" };
            temp[128] = new ISO3166() { TwoLetterCode = "LI", Index = 128, Country_DE = "Liechtenstein", Country_EN = "Liechtenstein", Country_FR = "Liechtenstein" };
            temp[129] = new ISO3166() { TwoLetterCode = "LK", Index = 129, Country_DE = "Sri Lanka", Country_EN = "Sri Lanka", Country_FR = "Sri Lanka" };
            temp[130] = new ISO3166() { TwoLetterCode = "LR", Index = 130, Country_DE = "Liberia", Country_EN = "Liberia", Country_FR = "Libéria" };
            temp[131] = new ISO3166() { TwoLetterCode = "LS", Index = 131, Country_DE = "Lesotho", Country_EN = "Lesotho", Country_FR = "Lesotho" };
            temp[132] = new ISO3166() { TwoLetterCode = "LT", Index = 132, Country_DE = "Litauen", Country_EN = "Lithuania", Country_FR = "Lituanie" };
            temp[133] = new ISO3166() { TwoLetterCode = "LU", Index = 133, Country_DE = "Luxemburg", Country_EN = "Luxembourg", Country_FR = "Luxembourg" };
            temp[134] = new ISO3166() { TwoLetterCode = "LV", Index = 134, Country_DE = "Lettland", Country_EN = "Latvia", Country_FR = "Lettonie" };
            temp[135] = new ISO3166() { TwoLetterCode = "LY", Index = 135, Country_DE = "Libysch-Arabische Dschamahirija (Libyen)", Country_EN = "Libya", Country_FR = "Libye" };
            temp[136] = new ISO3166() { TwoLetterCode = "MA", Index = 136, Country_DE = "Marokko", Country_EN = "Morocco", Country_FR = "Maroc" };
            temp[137] = new ISO3166() { TwoLetterCode = "MC", Index = 137, Country_DE = "Monaco", Country_EN = "Monaco", Country_FR = "Monaco" };
            temp[138] = new ISO3166() { TwoLetterCode = "MD", Index = 138, Country_DE = "Moldawien (Republik Moldau)", Country_EN = "Moldova, Republic of", Country_FR = "Moldova, République de" };
            temp[139] = new ISO3166() { TwoLetterCode = "ME", Index = 139, Country_DE = "Montenegro", Country_EN = "Montenegro", Country_FR = "Monténégro" };
            // This slot and slot 210 both have French names that begin with "Saint-Martin
            // (Partie". A StartsWith search for "Saint-Martin" on Country_FR returns both slots.
            // Their English names differ ("Saint Martin" here, "Sint Maarten" there), so the same
            // search run on a different column gives a different number of hits.
            temp[140] = new ISO3166() { TwoLetterCode = "MF", Index = 140, Country_DE = "Saint-Martin (franz. Teil)", Country_EN = "Saint Martin (french Part)", Country_FR = "Saint-Martin (Partie française)" };
            temp[141] = new ISO3166() { TwoLetterCode = "MG", Index = 141, Country_DE = "Madagaskar", Country_EN = "Madagascar", Country_FR = "Madagascar" };
            temp[142] = new ISO3166() { TwoLetterCode = "MH", Index = 142, Country_DE = "Marshallinseln", Country_EN = "Marshall Islands", Country_FR = "Marshall, Îles" };
            temp[143] = new ISO3166() { TwoLetterCode = "MK", Index = 143, Country_DE = "Mazedonien, ehem. jugoslawische Republik", Country_EN = "Macedonia, The Former Yugoslav Republic of", Country_FR = "Macédoine, L'Ex-République Yougoslave de" };
            temp[144] = new ISO3166() { TwoLetterCode = "ML", Index = 144, Country_DE = "Mali", Country_EN = "Mali", Country_FR = "Mali" };
            temp[145] = new ISO3166() { TwoLetterCode = "MM", Index = 145, Country_DE = "Myanmar (Burma)", Country_EN = "Myanmar", Country_FR = "Myanmar" };
            temp[146] = new ISO3166() { TwoLetterCode = "MN", Index = 146, Country_DE = "Mongolei", Country_EN = "Mongolia", Country_FR = "Mongolie" };
            temp[147] = new ISO3166() { TwoLetterCode = "MO", Index = 147, Country_DE = "Macao", Country_EN = "Macao", Country_FR = "Macao" };
            temp[148] = new ISO3166() { TwoLetterCode = "MP", Index = 148, Country_DE = "Nördliche Marianen", Country_EN = "Northern Mariana Islands", Country_FR = "Mariannes du Nord, Îles" };
            temp[149] = new ISO3166() { TwoLetterCode = "MQ", Index = 149, Country_DE = "Martinique", Country_EN = "Martinique", Country_FR = "Martinique" };
            temp[150] = new ISO3166() { TwoLetterCode = "MR", Index = 150, Country_DE = "Mauretanien", Country_EN = "Mauritania", Country_FR = "Mauritanie" };
            temp[151] = new ISO3166() { TwoLetterCode = "MS", Index = 151, Country_DE = "Montserrat", Country_EN = "Montserrat", Country_FR = "Montserrat" };
            temp[152] = new ISO3166() { TwoLetterCode = "MT", Index = 152, Country_DE = "Malta", Country_EN = "Malta", Country_FR = "Malte" };
            temp[153] = new ISO3166() { TwoLetterCode = "MU", Index = 153, Country_DE = "Mauritius", Country_EN = "Mauritius", Country_FR = "Maurice" };
            temp[154] = new ISO3166() { TwoLetterCode = "MV", Index = 154, Country_DE = "Malediven", Country_EN = "Maldives", Country_FR = "Maldives" };
            temp[155] = new ISO3166() { TwoLetterCode = "MW", Index = 155, Country_DE = "Malawi", Country_EN = "Malawi", Country_FR = "Malawi" };
            temp[156] = new ISO3166() { TwoLetterCode = "MX", Index = 156, Country_DE = "Mexiko", Country_EN = "Mexico", Country_FR = "Mexique" };
            temp[157] = new ISO3166() { TwoLetterCode = "MY", Index = 157, Country_DE = "Malaysia", Country_EN = "Malaysia", Country_FR = "Malaisie" };
            temp[158] = new ISO3166() { TwoLetterCode = "MZ", Index = 158, Country_DE = "Mosambik", Country_EN = "Mozambique", Country_FR = "Mozambique" };
            temp[159] = new ISO3166() { TwoLetterCode = "NA", Index = 159, Country_DE = "Namibia", Country_EN = "Namibia", Country_FR = "Namibie" };
            temp[160] = new ISO3166() { TwoLetterCode = "NC", Index = 160, Country_DE = "Neukaledonien", Country_EN = "New Caledonia", Country_FR = "Nouvelle-Calédonie" };
            temp[161] = new ISO3166() { TwoLetterCode = "NE", Index = 161, Country_DE = "Niger", Country_EN = "Niger", Country_FR = "Niger" };
            temp[162] = new ISO3166() { TwoLetterCode = "NF", Index = 162, Country_DE = "Norfolkinsel", Country_EN = "Norfolk Island", Country_FR = "Norfolk, Île" };
            temp[163] = new ISO3166() { TwoLetterCode = "NG", Index = 163, Country_DE = "Nigeria", Country_EN = "Nigeria", Country_FR = "Nigéria" };
            temp[164] = new ISO3166() { TwoLetterCode = "NI", Index = 164, Country_DE = "Nicaragua", Country_EN = "Nicaragua", Country_FR = "Nicaragua" };
            // "Niederlande" also appears inside the bracketed part of the German name in slot 29.
            // A Contains search for it on Country_DE returns slots 29 and 165, while an exact
            // match returns only slot 165.
            temp[165] = new ISO3166() { TwoLetterCode = "NL", Index = 165, Country_DE = "Niederlande", Country_EN = "Netherlands", Country_FR = "Pays-Bas" };
            temp[166] = new ISO3166() { TwoLetterCode = "NO", Index = 166, Country_DE = "Norwegen", Country_EN = "Norway", Country_FR = "Norvège" };
            temp[167] = new ISO3166() { TwoLetterCode = "NP", Index = 167, Country_DE = "Nepal", Country_EN = "Nepal", Country_FR = "Népal" };
            temp[168] = new ISO3166() { TwoLetterCode = "NR", Index = 168, Country_DE = "Nauru", Country_EN = "Nauru", Country_FR = "Nauru" };
            temp[169] = new ISO3166() { TwoLetterCode = "NU", Index = 169, Country_DE = "Niue", Country_EN = "Niue", Country_FR = "Niué" };
            temp[170] = new ISO3166() { TwoLetterCode = "NZ", Index = 170, Country_DE = "Neuseeland", Country_EN = "New Zealand", Country_FR = "Nouvelle-Zélande" };
            // The Index-equals-slot rule lets a record taken from any filtered or sorted copy be
            // mapped back to its place in the shared array. For example, a record whose Index is
            // 171 is the same object as Table[171]. This holds only as long as no caller changes
            // the Index through its public setter.
            temp[171] = new ISO3166() { TwoLetterCode = "OM", Index = 171, Country_DE = "Oman", Country_EN = "Oman", Country_FR = "Oman" };
            temp[172] = new ISO3166() { TwoLetterCode = "PA", Index = 172, Country_DE = "Panama", Country_EN = "Panama", Country_FR = "Panama" };
            temp[173] = new ISO3166() { TwoLetterCode = "PE", Index = 173, Country_DE = "Peru", Country_EN = "Peru", Country_FR = "Pérou" };
            temp[174] = new ISO3166() { TwoLetterCode = "PF", Index = 174, Country_DE = "Französisch-Polynesien", Country_EN = "French Polynesia", Country_FR = "Polynésie française" };
            temp[175] = new ISO3166() { TwoLetterCode = "PG", Index = 175, Country_DE = "Papua-Neuguinea", Country_EN = "Papua New Guinea", Country_FR = "Papouasie-Nouvelle-Guinée" };
            temp[176] = new ISO3166() { TwoLetterCode = "PH", Index = 176, Country_DE = "Philippinen", Country_EN = "Philippines", Country_FR = "Philippines" };
            temp[177] = new ISO3166() { TwoLetterCode = "PK", Index = 177, Country_DE = "Pakistan", Country_EN = "Pakistan", Country_FR = "Pakistan" };
            temp[178] = new ISO3166() { TwoLetterCode = "PL", Index = 178, Country_DE = "Polen", Country_EN = "Poland", Country_FR = "Pologne" };
            temp[179] = new ISO3166() { TwoLetterCode = "PM", Index = 179, Country_DE = "Saint-Pierre und Miquelon", Country_EN = "Saint Pierre and Miquelon", Country_FR = "Saint-Pierre-et-Miquelon" };
            temp[180] = new ISO3166() { TwoLetterCode = "PN", Index = 180, Country_DE = "Pitcairninseln", Country_EN = "Pitcairn", Country_FR = "Pitcairn" };
            temp[181] = new ISO3166() { TwoLetterCode = "PR", Index = 181, Country_DE = "Puerto Rico", Country_EN = "Puerto Rico", Country_FR = "Porto Rico" };
            temp[182] = new ISO3166() { TwoLetterCode = "PS", Index = 182, Country_DE = "Palästinensische Autonomiegebiete", Country_EN = "Palestinian Territory, Occupied", Country_FR = "Palestinien Occupé, Territoire" };
            temp[183] = new ISO3166() { TwoLetterCode = "PT", Index = 183, Country_DE = "Portugal", Country_EN = "Portugal", Country_FR = "Portugal" };
            temp[184] = new ISO3166() { TwoLetterCode = "PW", Index = 184, Country_DE = "Palau", Country_EN = "Palau", Country_FR = "Palaos" };
            temp[185] = new ISO3166() { TwoLetterCode = "PY", Index = 185, Country_DE = "Paraguay", Country_EN = "Paraguay", Country_FR = "Paraguay" };
            temp[186] = new ISO3166() { TwoLetterCode = "QA", Index = 186, Country_DE = "Katar", Country_EN = "Qatar", Country_FR = "Qatar" };
            temp[187] = new ISO3166() { TwoLetterCode = "RE", Index = 187, Country_DE = "Réunion", Country_EN = "Réunion", Country_FR = "Réunion" };
            temp[188] = new ISO3166() { TwoLetterCode = "RO", Index = 188, Country_DE = "Rumänien", Country_EN = "Romania", Country_FR = "Roumanie" };
            temp[189] = new ISO3166() { TwoLetterCode = "RS", Index = 189, Country_DE = "Serbien", Country_EN = "Serbia", Country_FR = "Serbie" };
            temp[190] = new ISO3166() { TwoLetterCode = "RU", Index = 190, Country_DE = "Russische Föderation", Country_EN = "Russian Federation", Country_FR = "Russie, Fédération de" };
            temp[191] = new ISO3166() { TwoLetterCode = "RW", Index = 191, Country_DE = "Ruanda", Country_EN = "Rwanda", Country_FR = "Rwanda" };
            temp[192] = new ISO3166() { TwoLetterCode = "SA", Index = 192, Country_DE = "Saudi-Arabien", Country_EN = "Saudi Arabia", Country_FR = "Arabie saoudite" };
            temp[193] = new ISO3166() { TwoLetterCode = "SB", Index = 193, Country_DE = "Salomonen", Country_EN = "Solomon Islands", Country_FR = "Salomon, Îles" };
            temp[194] = new ISO3166() { TwoLetterCode = "SC", Index = 194, Country_DE = "Seychellen", Country_EN = "Seychelles", Country_FR = "Seychelles" };
            temp[195] = new ISO3166() { TwoLetterCode = "SD", Index = 195, Country_DE = "Sudan", Country_EN = "Sudan", Country_FR = "Soudan" };
            temp[196] = new ISO3166() { TwoLetterCode = "SE", Index = 196, Country_DE = "Schweden", Country_EN = "Sweden", Country_FR = "Suède" };
            temp[197] = new ISO3166() { TwoLetterCode = "SG", Index = 197, Country_DE = "Singapur", Country_EN = "Singapore", Country_FR = "Singapour" };
            // The English and French names here name three places while the German names one. The
            // columns are separate strings with no shared structure, so no column can be built
            // from another, and a change to one column's entry does not change the others.
            temp[198] = new ISO3166() { TwoLetterCode = "SH", Index = 198, Country_DE = "St. Helena", Country_EN = "Saint Helena, Ascension and Tristan da Cunha", Country_FR = "Sainte-Hélène, Ascension et Tristan da Cunha" };
            temp[199] = new ISO3166() { TwoLetterCode = "SI", Index = 199, Country_DE = "Slowenien", Country_EN = "Slovenia", Country_FR = "Slovénie" };
            temp[200] = new ISO3166() { TwoLetterCode = "SJ", Index = 200, Country_DE = "Svalbard und Jan Mayen", Country_EN = "Svalbard and Jan Mayen", Country_FR = "Svalbard et Île Jan Mayen" };
            temp[201] = new ISO3166() { TwoLetterCode = "SK", Index = 201, Country_DE = "Slowakei", Country_EN = "Slovakia", Country_FR = "Slovaquie" };
            temp[202] = new ISO3166() { TwoLetterCode = "SL", Index = 202, Country_DE = "Sierra Leone", Country_EN = "Sierra Leone", Country_FR = "Sierra Leone" };
            temp[203] = new ISO3166() { TwoLetterCode = "SM", Index = 203, Country_DE = "San Marino", Country_EN = "San Marino", Country_FR = "Saint-Marin" };
            temp[204] = new ISO3166() { TwoLetterCode = "SN", Index = 204, Country_DE = "Senegal", Country_EN = "Senegal", Country_FR = "Sénégal" };
            temp[205] = new ISO3166() { TwoLetterCode = "SO", Index = 205, Country_DE = "Somalia", Country_EN = "Somalia", Country_FR = "Somalie" };
            temp[206] = new ISO3166() { TwoLetterCode = "SR", Index = 206, Country_DE = "Suriname", Country_EN = "Suriname", Country_FR = "Suriname" };
            temp[207] = new ISO3166() { TwoLetterCode = "SS", Index = 207, Country_DE = "Südsudan", Country_EN = "South Sudan", Country_FR = "Soudan du Sud" };
            // The English column drops the accents that the German and French columns keep.
            // Matching a user's text against all three columns needs an accent-insensitive
            // comparison, for example CompareOptions.IgnoreNonSpace through CompareInfo. An
            // ordinal match would see "Sao" and "São" as different strings.
            temp[208] = new ISO3166() { TwoLetterCode = "ST", Index = 208, Country_DE = "São Tomé und Príncipe", Country_EN = "Sao Tome and Principe", Country_FR = "Sao Tomé-et-Principe" };
            temp[209] = new ISO3166() { TwoLetterCode = "SV", Index = 209, Country_DE = "El Salvador", Country_EN = "El Salvador", Country_FR = "El Salvador" };
            // The English name here has the word order "Sint Maarten (Dutch Part)", while slot 140
            // reads "Saint Martin (french Part)". So a case-sensitive search for "Part" on
            // Country_EN returns both slots, but a search for "french" or "Dutch" returns only one
            // of them.
            temp[210] = new ISO3166() { TwoLetterCode = "SX", Index = 210, Country_DE = "Sint Maarten (niederl. Teil)", Country_EN = "Sint Maarten (Dutch Part)", Country_FR = "Saint-Martin (Partie néerlandaise)" };
            // The code order depends only on the two letters. SY, SZ and then TC in the next slot
            // follow one another even though their German names begin with S, S and T. Any check
            // for sorted order, after an edit, has to compare TwoLetterCode ordinally and not any
            // name.
            temp[211] = new ISO3166() { TwoLetterCode = "SY", Index = 211, Country_DE = "Syrien, Arabische Republik", Country_EN = "Syrian Arab Republic", Country_FR = "Syrienne, République Arabe" };
            temp[212] = new ISO3166() { TwoLetterCode = "SZ", Index = 212, Country_DE = "Swasiland", Country_EN = "Swaziland", Country_FR = "Swaziland" };
            temp[213] = new ISO3166() { TwoLetterCode = "TC", Index = 213, Country_DE = "Turks- und Caicosinseln", Country_EN = "Turks and Caicos Islands", Country_FR = "Turks-et-Caïcos, Îles" };
            temp[214] = new ISO3166() { TwoLetterCode = "TD", Index = 214, Country_DE = "Tschad", Country_EN = "Chad", Country_FR = "Tchad" };
            temp[215] = new ISO3166() { TwoLetterCode = "TF", Index = 215, Country_DE = "Französische Süd- und Antarktisgebiete", Country_EN = "French Southern Territories", Country_FR = "Terres australes françaises" };
            temp[216] = new ISO3166() { TwoLetterCode = "TG", Index = 216, Country_DE = "Togo", Country_EN = "Togo", Country_FR = "Togo" };
            temp[217] = new ISO3166() { TwoLetterCode = "TH", Index = 217, Country_DE = "Thailand", Country_EN = "Thailand", Country_FR = "Thaïlande" };
            temp[218] = new ISO3166() { TwoLetterCode = "TJ", Index = 218, Country_DE = "Tadschikistan", Country_EN = "Tajikistan", Country_FR = "Tadjikistan" };
            temp[219] = new ISO3166() { TwoLetterCode = "TK", Index = 219, Country_DE = "Tokelau", Country_EN = "Tokelau", Country_FR = "Tokelau" };
            temp[220] = new ISO3166() { TwoLetterCode = "TL", Index = 220, Country_DE = "Osttimor (Timor-Leste)", Country_EN = "Timor-Leste", Country_FR = "Timor-Leste" };
            temp[221] = new ISO3166() { TwoLetterCode = "TM", Index = 221, Country_DE = "Turkmenistan", Country_EN = "Turkmenistan", Country_FR = "Turkménistan" };
            temp[222] = new ISO3166() { TwoLetterCode = "TN", Index = 222, Country_DE = "Tunesien", Country_EN = "Tunisia", Country_FR = "Tunisie" };
            temp[223] = new ISO3166() { TwoLetterCode = "TO", Index = 223, Country_DE = "Tonga", Country_EN = "Tonga", Country_FR = "Tonga" };
            temp[224] = new ISO3166() { TwoLetterCode = "TR", Index = 224, Country_DE = "Türkei", Country_EN = "Turkey", Country_FR = "Turquie" };
            temp[225] = new ISO3166() { TwoLetterCode = "TT", Index = 225, Country_DE = "Trinidad und Tobago", Country_EN = "Trinidad and Tobago", Country_FR = "Trinité-et-Tobago" };
            temp[226] = new ISO3166() { TwoLetterCode = "TV", Index = 226, Country_DE = "Tuvalu", Country_EN = "Tuvalu", Country_FR = "Tuvalu" };
            temp[227] = new ISO3166() { TwoLetterCode = "TW", Index = 227, Country_DE = "Taiwan", Country_EN = "Taiwan, Province of China", Country_FR = "Taïwan, Province de Chine" };
            temp[228] = new ISO3166() { TwoLetterCode = "TZ", Index = 228, Country_DE = "Tansania, Vereinigte Republik", Country_EN = "Tanzania, United Republic of", Country_FR = "Tanzanie, République-Unie de" };
            temp[229] = new ISO3166() { TwoLetterCode = "UA", Index = 229, Country_DE = "Ukraine", Country_EN = "Ukraine", Country_FR = "Ukraine" };
            temp[230] = new ISO3166() { TwoLetterCode = "UG", Index = 230, Country_DE = "Uganda", Country_EN = "Uganda", Country_FR = "Ouganda" };
            temp[231] = new ISO3166() { TwoLetterCode = "UM", Index = 231, Country_DE = "United States Minor Outlying Islands", Country_EN = "United States Minor Outlying Islands", Country_FR = "Îles Mineures Éloignées des États-Unis" };
            temp[232] = new ISO3166() { TwoLetterCode = "US", Index = 232, Country_DE = "Vereinigte Staaten von Amerika", Country_EN = "United States of America", Country_FR = "États-Unis" };
            temp[233] = new ISO3166() { TwoLetterCode = "UY", Index = 233, Country_DE = "Uruguay", Country_EN = "Uruguay", Country_FR = "Uruguay" };
            temp[234] = new ISO3166() { TwoLetterCode = "UZ", Index = 234, Country_DE = "Usbekistan", Country_EN = "Uzbekistan", Country_FR = "Ouzbékistan" };
            temp[235] = new ISO3166() { TwoLetterCode = "VA", Index = 235, Country_DE = "Vatikanstadt", Country_EN = "Holy See (Vatican City State)", Country_FR = "Saint-Siège (État de la Cité du Vatican)" };
            temp[236] = new ISO3166() { TwoLetterCode = "VC", Index = 236, Country_DE = "St. Vincent und die Grenadinen", Country_EN = "Saint Vincent and the Grenadines", Country_FR = "Saint-Vincent-et-les-Grenadines" };
            temp[237] = new ISO3166() { TwoLetterCode = "VE", Index = 237, Country_DE = "Venezuela", Country_EN = "Venezuela, Bolivarian Republic of", Country_FR = "Venezuela, République Bolivarienne du" };
            temp[238] = new ISO3166() { TwoLetterCode = "VG", Index = 238, Country_DE = "Britische Jungferninseln", Country_EN = "Virgin Islands, British", Country_FR = "Îles Vierges britanniques" };
            temp[239] = new ISO3166() { TwoLetterCode = "VI", Index = 239, Country_DE = "Amerikanische Jungferninseln", Country_EN = "Virgin Islands, U.S.", Country_FR = "Îles Vierges des États-Unis" };
            // Spacing differs between columns: the German name is one word while English and
            // French use two. An exact or Contains search for "Vietnam" on Country_EN finds
            // nothing, and a search for "Viet Nam" on Country_DE also finds nothing. So the search
            // text has to match the spacing of the column being searched.
            temp[240] = new ISO3166() { TwoLetterCode = "VN", Index = 240, Country_DE = "Vietnam", Country_EN = "Viet Nam", Country_FR = "Viet Nam" };
            temp[241] = new ISO3166() { TwoLetterCode = "VU", Index = 241, Country_DE = "Vanuatu", Country_EN = "Vanuatu", Country_FR = "Vanuatu" };
            temp[242] = new ISO3166() { TwoLetterCode = "WF", Index = 242, Country_DE = "Wallis und Futuna", Country_EN = "Wallis and Futuna", Country_FR = "Wallis et Futuna" };
            // Short names can be part of longer ones in other slots. A Contains search for "Samoa"
            // on Country_EN returns slot 10 (American Samoa) as well as this slot 243. Exact
            // matching or code lookup keeps the two apart.
            temp[243] = new ISO3166() { TwoLetterCode = "WS", Index = 243, Country_DE = "Samoa", Country_EN = "Samoa", Country_FR = "Samoa" };
            temp[244] = new ISO3166() { TwoLetterCode = "YE", Index = 244, Country_DE = "Jemen", Country_EN = "Yemen", Country_FR = "Yémen" };
            temp[245] = new ISO3166() { TwoLetterCode = "YT", Index = 245, Country_DE = "Mayotte", Country_EN = "Mayotte", Country_FR = "Mayotte" };
            temp[246] = new ISO3166() { TwoLetterCode = "ZA", Index = 246, Country_DE = "Südafrika", Country_EN = "South Africa", Country_FR = "Afrique du Sud" };
            temp[247] = new ISO3166() { TwoLetterCode = "ZM", Index = 247, Country_DE = "Sambia", Country_EN = "Zambia", Country_FR = "Zambie" };
            // This is the last slot, 248, which is one less than the array length of 249. Loops
            // and range checks over the table should use Table.Length rather than a number written
            // into the code, so that adding or removing entries, along with the matching change to
            // the array size, does not leave an old bound behind.
            temp[248] = new ISO3166() { TwoLetterCode = "ZW", Index = 248, Country_DE = "Simbabwe", Country_EN = "Zimbabwe", Country_FR = "Zimbabwe" };
            // The array is handed back unchanged and becomes the one shared instance behind Table.
            // Both the array slots and every record's properties can be written to. An assignment
            // through any caller, such as setting a Country_EN value or replacing a slot, changes
            // what every other caller sees for the rest of the process. The factory does not run
            // again to restore the original values. Callers that need private changes should copy
            // the records first.
            return temp;
        }
        #endregion
        #endregion
        /// <summary>
        /// 2-Chars Country code
        /// </summary>
        public string TwoLetterCode { get; set; }
        /// <summary>
        /// Index of the Table
        /// </summary> 
        public int Index { get; set; }
        /// <summary>
        /// Country International Organization 3166 Table in German
        /// </summary>
        public string Country_DE { get; set; }
        /// <summary>
        /// Country International Organization 3166 Table in English
        /// </summary>
        public string Country_EN { get; set; }
        /// <summary>
        /// Country International Organization 3166 Table in French
        /// </summary>
        public string Country_FR { get; set; }
        /// <summary>
        /// ISO3166 Table
        /// </summary>
        public static ISO3166[] Table { get { return m_table.Value; } }
    }

    #endregion
}
