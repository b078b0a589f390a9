// Starts the game: one command a line on standard input, the screen as text after each.
const string help = "commands: tap | left S | right S | wait S  (S in seconds)";
System.Console.WriteLine (help);
GameScene.Load ();
System.Console.WriteLine (GameScene.Show ());
string line;
while ((line = System.Console.ReadLine ()) != null) {
	if (line.Trim ().Length > 0)
		System.Console.WriteLine (GameScene.Command (line) ? "> " + line + "\n" + GameScene.Show () : help);
}
