// Starts the game: one command a line on standard input, and what a player would see after each.
Game game = new Game();
System.Console.WriteLine(game.State());
string line;
while ((line = System.Console.ReadLine()) != null)
	System.Console.WriteLine(game.Do(line));
