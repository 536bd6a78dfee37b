/// <summary>
/// Names of the AI drivers. Every ten names belong to one country, in the order of
/// FlagSelectionController's country list, so a name's flag id is its id / 10.
/// </summary>
public static class PlayerNames
{
    /// <summary>
    /// Holds 28 groups of ten names, 280 in all, so ids run 0 to 279. A name's country comes only
    /// from its position: id 57 is in the group that starts at 50, the sixth group (UK), so its
    /// flag id is 57 / 10 = 5. Inserting, removing or moving a single name shifts the flag of every
    /// name after it. A group that is added has to come in whole tens and in the same order as the
    /// country list.
    /// </summary>
    static string[] aiNames = new string[]
    {
        //India
        "Arjun", "Rahul", "Vikram", "Priya", "Rohan", "Ananya", "Karan", "Deepak", "Neha", "Aditya",
        //China
        "Wei", "Jun", "Mei", "Hao", "Lei", "Yan", "Jing", "Ming", "Xiu", "Feng",
        //France
        "Louis", "Camille", "Hugo", "Manon", "Antoine", "Chloe", "Julien", "Lea", "Mathieu", "Amelie",
        //Mexico
        "Alejandro", "Guadalupe", "Diego", "Ximena", "Santiago", "Lupita", "Pancho", "Mariana", "Emiliano", "Itzel",
        //Canada
        "Liam", "Olivia", "Logan", "Avery", "Tyler", "Brooke", "Mathis", "Jacob", "Megan", "Wyatt",
        //UK
        "Oliver", "Amelia", "Harry", "Isla", "George", "Poppy", "Alfie", "Freya", "Archie", "Imogen",
        //Germany
        "Lukas", "Anna", "Felix", "Lena", "Jonas", "Mia", "Maximilian", "Hannah", "Leon", "Greta",
        //Colombia
        "Juan Pablo", "Valentina", "Andres", "Camila", "Sebastian", "Daniela", "Mateo", "Isabella", "Felipe", "Manuela",
        //USA
        "Jake", "Madison", "Brandon", "Ashley", "Cody", "Kayla", "Dustin", "Savannah", "Chase", "Brianna",
        //Spain
        "Javier", "Lucia", "Alvaro", "Carmen", "Pablo", "Paula", "Sergio", "Marta", "Raul", "Elena",
        //Japan
        "Haruto", "Yui", "Takumi", "Sakura", "Ren", "Aoi", "Kenji", "Hina", "Daiki", "Yuki",
        //Italy
        "Marco", "Giulia", "Luca", "Francesca", "Matteo", "Chiara", "Alessandro", "Sofia", "Lorenzo", "Martina",
        //Brazil
        "Joao", "Ana Clara", "Gabriel", "Larissa", "Thiago", "Beatriz", "Rafael", "Fernanda", "Caio", "Leticia",
        //Russia
        "Dmitri", "Anastasia", "Ivan", "Olga", "Alexei", "Natasha", "Sergei", "Katya", "Nikolai", "Svetlana",
        //Korea
        "Min-jun", "Seo-yeon", "Ji-ho", "Ha-eun", "Do-yun", "Ji-woo", "Hyun-woo", "Soo-ah", "Jae-won", "Yuna",
        //Australia
        "Jack", "Matilda", "Cooper", "Charlotte", "Bailey", "Sienna", "Lachlan", "Ruby", "Darcy", "Mitchell",
        //Netherlands
        "Daan", "Sanne", "Bram", "Fenna", "Sem", "Lotte", "Joris", "Femke", "Ruben", "Anouk",
        //Turkey
        "Emre", "Elif", "Mehmet", "Zeynep", "Burak", "Ayse", "Murat", "Defne", "Kerem", "Selin",
        //Denmark
        "Magnus", "Freja", "Rasmus", "Ida", "Mads", "Astrid", "Frederik", "Signe", "Anders", "Mette",
        //Switzerland
        "Noah", "Lina", "Levin", "Alina", "Gian", "Seraina", "Urs", "Nina", "Reto", "Anja",
        //Belgium
        "Arthur", "Louise", "Jules", "Elise", "Wout", "Lien", "Baptiste", "Margaux", "Senne", "Fien",
        //Argentina
        "Facundo", "Agustina", "Santino", "Florencia", "Nicolas", "Milagros", "Joaquin", "Rocio", "Tomas", "Micaela",
        //Saudi Arabia
        "Abdullah", "Noura", "Faisal", "Reem", "Khalid", "Lama", "Turki", "Sara", "Fahad", "Hessa",
        //Malaysia
        "Ahmad", "Siti", "Hafiz", "Aisyah", "Farid", "Mei Ling", "Ravi", "Nurul", "Azlan", "Zarina",
        //Portugal
        "Tiago", "Ines", "Goncalo", "Leonor", "Rodrigo", "Matilde", "Duarte", "Carolina", "Afonso", "Madalena",
        //Finland
        "Mikko", "Aino", "Juha", "Eeva", "Ville", "Sanna", "Teemu", "Helmi", "Jukka", "Kaisa",
        //Czech Republic
        "Jakub", "Tereza", "Ondrej", "Katerina", "Petr", "Lucie", "Vojtech", "Klara", "Jiri", "Zuzana",
        //Thailand
        "Somchai", "Malee", "Anan", "Siriporn", "Kittisak", "Ploy", "Niran", "Nok", "Chaiya", "Pim"
    };

    /// <summary>
    /// Name for id 0..GetAiNameListLength() - 1.
    /// </summary>
    public static string GetAIName(int id)
    {
        // Does no range check, so an id below 0 or above 279 throws IndexOutOfRangeException. A
        // few names have a space or hyphen in them, such as the second group's two-word names.
        // Cutting a name to a short length can leave only its first part or end it at the space.
        return aiNames[id];
    }

    /// <summary>
    /// Returns 280 while the array stands as it is. This is the exclusive upper bound for ids.
    /// Unity's int Random.Range leaves out its max, so Random.Range(0, this) always gives a valid
    /// id for GetAIName.
    /// </summary>
    public static int GetAiNameListLength()
    {
        return aiNames.Length;
    }
}
