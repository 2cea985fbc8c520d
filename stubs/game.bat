#!/bin/sh
# Stand-in for a game's batch file (on Windows it starts the game in DOSBox):
# appends a line with its working directory to game.log there.
echo "game ran in $(pwd)" >> game.log
