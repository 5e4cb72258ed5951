// Stand-in for the game's script definitions: the script editor reads its constants and functions from here.
const int TRUE = 1;
