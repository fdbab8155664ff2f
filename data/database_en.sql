-- The game's shipped database with its English texts (MainDatabaseController.DatabasePool.english), as SQL.
--
-- The 14 tables as the Dao/Dto classes in src/ read them, and the fewest master rows the jobs need:
-- the endless stage -1, the 15 stages of world 1 and the first of world 2, 11 characters with their skills, 44 achievements,
-- 15 chat lines and the levels. The tbl_* tables start empty: the game itself writes the user row
-- (UserDao.Register), the first progress rows (StageDao.ReleaseStage) and the achievement and level rows.
-- The game opens its database as a SQLite file (Cross.DatabaseController copies the TextAsset's bytes
-- to a file and opens it), so the host runs these statements into a new SQLite file and hands over
-- that file's bytes. One statement a line, each ending with a semicolon, and lines starting with '--' are comments.
--
-- Stage map (mst_stage.map), read by CellManager.Deserialize: the 7x7 board (CellManagerBase.MapSize), row 0
-- (the top row) first. Rows are separated by CellManager.SplitChar.Index ('-'), the cells of a row (column 0
-- first) by CellManager.SplitChar.Cell ('/'); each cell is panel:block:cover (SplitChar.CellElement ':'), and
-- each of the three is type_value_special (SplitChar.ElementData '_'; value and special default to 0).
-- Even columns sit half a cell lower than odd ones (hex grid).
--   panel: type = Panel.Type (0 None, 1 Empty = a hole without block, 2 Hall = black hole, 3 Panel,
--          4..6 Through), value = the layers of a Panel (3_2 = two layers) or, for other types, 1 = the well
--          turns each move, special = Panel.Special well (1 links only vertically, 2 only along the right-up axis,
--          3 only along the left-up axis): 0_1_1 = a turning vertical well.
--   block: type = Block.Type (0 = a random colour among the stage's color1..color4, 1..5 a colour, 8 Satelite,
--          9 Bomb, 10 Increase (mould), 11 Rock (lava), 13 Oct, 14 MosBomb, 15 Invince), value = a satellite's
--          hit points or a bomb's turns (8_2, 9_5), special = Block.Special (1 Flag, 2 Rocket): 0_0_1 = a flag.
--   cover: type = Cover.Type (0 None, 1 Rainbow: the block re-colours every other move).
-- The column ufo is the number of UFOs (each takes a block every second move).
-- Stage 1 and the endless stage -1 are plain boards (0:0:0); stages 2..15 add holes, bombs, panels, through
-- cells, satellites, rainbow covers, wells, trapped aliens, mould, lava rocks, a black hole, flags and rockets,
-- mosquito bombs, and stage 15 mixes the obstacles of a turn (lava rock, bomb, mould, well, rainbow, UFO).

CREATE TABLE tbl_user (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT, stamina INTEGER DEFAULT 5, stamina_plus INTEGER DEFAULT 0, stamina_use_datetime DATETIME, money INTEGER DEFAULT 0, login_count INTEGER, login_datetime DATETIME, update_datetime DATETIME, insert_datetime DATETIME, bonus_datetime DATETIME, level INTEGER DEFAULT 1, fragment INTEGER DEFAULT 0, item1 INTEGER DEFAULT 0, item2 INTEGER DEFAULT 0, item3 INTEGER DEFAULT 0);
CREATE TABLE mst_stage (id INTEGER PRIMARY KEY AUTOINCREMENT, world INTEGER, no INTEGER, score INTEGER, moves INTEGER, star2 INTEGER, star3 INTEGER, color1 INTEGER, color2 INTEGER, color3 INTEGER, color4 INTEGER, ufo INTEGER, tutorial INTEGER, version INTEGER, map TEXT);
CREATE TABLE tbl_stage (id INTEGER PRIMARY KEY, stage_id INTEGER, score_max INTEGER, star_count INTEGER, clear_count INTEGER, play_count INTEGER, play_time INTEGER, update_datetime DATETIME, insert_datetime DATETIME);
CREATE TABLE mst_character (id INTEGER PRIMARY KEY AUTOINCREMENT, skill_id INTEGER, stamina INTEGER, name TEXT, planet TEXT, sex TEXT, mind TEXT, description TEXT, get TEXT);
CREATE TABLE tbl_character (id INTEGER PRIMARY KEY, character_id INTEGER, deck INTEGER, stamina INTEGER, use_count INTEGER, update_datetime DATETIME, insert_datetime DATETIME);
CREATE TABLE mst_skill (id INTEGER PRIMARY KEY, name TEXT, description TEXT);
CREATE TABLE mst_achievement (id INTEGER PRIMARY KEY, type INTEGER, value INTEGER, present_id INTEGER);
CREATE TABLE tbl_achievement (id INTEGER PRIMARY KEY, achievement_id INTEGER, current INTEGER, clear INTEGER, clear_datetime DATETIME, present_id INTEGER, update_datetime DATETIME, insert_datetime DATETIME);
CREATE TABLE mst_hint (id INTEGER PRIMARY KEY AUTOINCREMENT, description TEXT);
CREATE TABLE mst_chat (id INTEGER PRIMARY KEY, content TEXT, int01 INTEGER, int02 INTEGER, int03 INTEGER);
CREATE TABLE mst_collection (id INTEGER PRIMARY KEY, type INTEGER, value INTEGER);
CREATE TABLE tbl_collection (id INTEGER PRIMARY KEY, collection_id INTEGER, clear INTEGER, now INTEGER, update_datetime DATETIME, insert_datetime DATETIME);
CREATE TABLE mst_level (id INTEGER PRIMARY KEY, level INTEGER, star INTEGER, value INTEGER);
CREATE TABLE tbl_level (id INTEGER PRIMARY KEY, clear INTEGER, now INTEGER);

INSERT INTO mst_stage (id, world, no, score, moves, star2, star3, color1, color2, color3, color4, ufo, tutorial, version, map) VALUES (-1, NULL, 0, 0, 60, 3000, 6000, 1, 2, 3, 4, 0, 0, 1, '0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0');
INSERT INTO mst_stage (id, world, no, score, moves, star2, star3, color1, color2, color3, color4, ufo, tutorial, version, map) VALUES (1, 1, 1, 600, 20, 900, 1200, 1, 2, 3, 0, 0, 1, 1, '0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0');
INSERT INTO mst_stage (id, world, no, score, moves, star2, star3, color1, color2, color3, color4, ufo, tutorial, version, map) VALUES (2, 1, 2, 700, 20, 1050, 1400, 1, 2, 3, 0, 0, 1, 1, '1:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/1:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/1:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0');
INSERT INTO mst_stage (id, world, no, score, moves, star2, star3, color1, color2, color3, color4, ufo, tutorial, version, map) VALUES (3, 1, 3, 800, 20, 1200, 1600, 1, 2, 3, 0, 1, 0, 1, '0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:9_3:0/0:0:0/0:0:0/0:0:0-0:0:0/0:9_5:0/0:0:0/0:0:0/0:0:0/0:9_5:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0');
INSERT INTO mst_stage (id, world, no, score, moves, star2, star3, color1, color2, color3, color4, ufo, tutorial, version, map) VALUES (4, 1, 4, 900, 22, 1350, 1800, 1, 2, 3, 0, 0, 1, 1, '0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/3_1:0:0/3_1:0:0/3_1:0:0/0:0:0/0:0:0-0:0:0/0:0:0/3_1:0:0/3_2:0:0/3_1:0:0/0:0:0/0:0:0-0:0:0/0:0:0/3_1:0:0/3_1:0:0/3_1:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0');
INSERT INTO mst_stage (id, world, no, score, moves, star2, star3, color1, color2, color3, color4, ufo, tutorial, version, map) VALUES (5, 1, 5, 1000, 22, 1500, 2000, 1, 2, 3, 0, 0, 0, 1, '1:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/1:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/4:0:0/4:0:0/0:0:0/4:0:0/4:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0');
INSERT INTO mst_stage (id, world, no, score, moves, star2, star3, color1, color2, color3, color4, ufo, tutorial, version, map) VALUES (6, 1, 6, 1100, 22, 1650, 2200, 1, 2, 3, 0, 0, 1, 1, '0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:8_1:0/0:0:0/0:8_2:0/0:0:0/0:8_3:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0');
INSERT INTO mst_stage (id, world, no, score, moves, star2, star3, color1, color2, color3, color4, ufo, tutorial, version, map) VALUES (7, 1, 7, 1200, 24, 1800, 2400, 1, 2, 3, 0, 0, 0, 1, '0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:1/0:0:0/0:0:1/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:1/0:0:0/0:0:1/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0');
INSERT INTO mst_stage (id, world, no, score, moves, star2, star3, color1, color2, color3, color4, ufo, tutorial, version, map) VALUES (8, 1, 8, 1300, 24, 1950, 2600, 1, 2, 3, 0, 0, 0, 1, '0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0_1_1:0:0/0:0:0/0_0_2:0:0/0:0:0/0_1_3:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0');
INSERT INTO mst_stage (id, world, no, score, moves, star2, star3, color1, color2, color3, color4, ufo, tutorial, version, map) VALUES (9, 1, 9, 1400, 24, 2100, 2800, 1, 2, 3, 0, 0, 1, 1, '0:0:0/0:0:0/0:13:0/0:0:0/0:13:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0');
INSERT INTO mst_stage (id, world, no, score, moves, star2, star3, color1, color2, color3, color4, ufo, tutorial, version, map) VALUES (10, 1, 10, 1500, 26, 2250, 3000, 1, 2, 3, 0, 0, 0, 1, '0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:10:0/0:0:0/0:0:0/0:0:0/0:10:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0');
INSERT INTO mst_stage (id, world, no, score, moves, star2, star3, color1, color2, color3, color4, ufo, tutorial, version, map) VALUES (11, 1, 11, 1600, 26, 2400, 3200, 1, 2, 3, 4, 0, 0, 1, '0:0:0/0:0:0/0:0:0/0:11:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:15:0/0:0:0/0:0:0/0:0:0/0:15:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0');
INSERT INTO mst_stage (id, world, no, score, moves, star2, star3, color1, color2, color3, color4, ufo, tutorial, version, map) VALUES (12, 1, 12, 1700, 26, 2550, 3400, 1, 2, 3, 4, 0, 0, 1, '0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/3_2:0:0/0:0:0/3_2:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/2:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0');
INSERT INTO mst_stage (id, world, no, score, moves, star2, star3, color1, color2, color3, color4, ufo, tutorial, version, map) VALUES (13, 1, 13, 1800, 28, 2700, 3600, 1, 2, 3, 4, 0, 0, 1, '0:0:0/0:0:0/0:0:0/0:0_0_1:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0_0_1:0/0:0:0/0:0:0/0:0:0/0:0_0_2:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0_0_2:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0');
INSERT INTO mst_stage (id, world, no, score, moves, star2, star3, color1, color2, color3, color4, ufo, tutorial, version, map) VALUES (14, 1, 14, 1900, 28, 2850, 3800, 1, 2, 3, 4, 0, 0, 1, '0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:14_3:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:14_3:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0');
INSERT INTO mst_stage (id, world, no, score, moves, star2, star3, color1, color2, color3, color4, ufo, tutorial, version, map) VALUES (15, 1, 15, 2000, 28, 3000, 4000, 1, 2, 3, 4, 1, 0, 1, '0:0:0/0:0:0/0:0:0/0:11:0/0:0:0/0:0:0/0:0:0-0:0:0/0:9_4:0/0:0:0/0:0:0/0:0:0/0:10:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0_1_1:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:1/0:0:0/0:0:0/0:0:0/0:0:1/0:0:0-0:0:0/0:0:0/3_1:0:0/3_2:0:0/3_1:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0');
INSERT INTO mst_stage (id, world, no, score, moves, star2, star3, color1, color2, color3, color4, ufo, tutorial, version, map) VALUES (16, 2, 16, 2100, 28, 3150, 4200, 1, 2, 3, 4, 0, 0, 1, '0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0-0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0/0:0:0');

INSERT INTO mst_skill (id, name, description) VALUES (1, 'Pop', 'Breaks one random block.');
INSERT INTO mst_skill (id, name, description) VALUES (2, 'Diamond', 'Breaks blocks in a diamond shape.');
INSERT INTO mst_skill (id, name, description) VALUES (3, 'Cross', 'Breaks blocks in a cross shape.');
INSERT INTO mst_skill (id, name, description) VALUES (4, 'Bomb', 'Turns a random block into a bomb.');
INSERT INTO mst_skill (id, name, description) VALUES (5, 'Extra Move', 'Gives one more move.');
INSERT INTO mst_skill (id, name, description) VALUES (6, 'Green to Yellow', 'Turns green blocks yellow.');
INSERT INTO mst_skill (id, name, description) VALUES (7, 'Yellow to Green', 'Turns yellow blocks green.');
INSERT INTO mst_skill (id, name, description) VALUES (8, 'Green to Red', 'Turns green blocks red.');
INSERT INTO mst_skill (id, name, description) VALUES (9, 'Red to Green', 'Turns red blocks green.');
INSERT INTO mst_skill (id, name, description) VALUES (10, 'Rainbow', 'Turns blocks into rainbow blocks.');
INSERT INTO mst_skill (id, name, description) VALUES (11, 'Clean Up', 'Breaks the obstacles on the board.');

INSERT INTO mst_character (id, skill_id, stamina, name, planet, sex, mind, description, get) VALUES (1, 1, 100, 'Pobo', 'Planet Umi', 'Male', 'Calm', 'Loves warm water and long naps.', 'Reach stage 1');
INSERT INTO mst_character (id, skill_id, stamina, name, planet, sex, mind, description, get) VALUES (2, 2, 300, 'Mimi', 'Planet Koro', 'Female', 'Curious', 'Copies whatever it sees.', 'Reach stage 17');
INSERT INTO mst_character (id, skill_id, stamina, name, planet, sex, mind, description, get) VALUES (3, 3, 500, 'Kira', 'Planet Lumo', 'Female', 'Fickle', 'Its tail glows at night.', 'Reach stage 32');
INSERT INTO mst_character (id, skill_id, stamina, name, planet, sex, mind, description, get) VALUES (4, 4, 800, 'Zuzu', 'Planet Bun', 'Male', 'Hasty', 'Never stops humming.', 'Reach stage 46');
INSERT INTO mst_character (id, skill_id, stamina, name, planet, sex, mind, description, get) VALUES (5, 5, 100, 'Pico', 'Planet Gara', 'Unknown', 'Bright', 'Shows little pictures on its face.', 'Reach stage 62');
INSERT INTO mst_character (id, skill_id, stamina, name, planet, sex, mind, description, get) VALUES (6, 6, 300, 'Lemo', 'Planet Sani', 'Male', 'Cheerful', 'Smells a little sour.', 'Reach stage 76');
INSERT INTO mst_character (id, skill_id, stamina, name, planet, sex, mind, description, get) VALUES (7, 7, 500, 'Pyon', 'Planet Numa', 'Male', 'Shy', 'Jumps high when surprised.', 'Reach stage 91');
INSERT INTO mst_character (id, skill_id, stamina, name, planet, sex, mind, description, get) VALUES (8, 8, 800, 'Ruru', 'Planet Akane', 'Female', 'Kind', 'Turns redder when happy.', 'Reach stage 106');
INSERT INTO mst_character (id, skill_id, stamina, name, planet, sex, mind, description, get) VALUES (9, 9, 1000, 'Noro', 'Planet Tsuchi', 'Male', 'Easygoing', 'Sleeps under the ground.', 'Reach stage 121');
INSERT INTO mst_character (id, skill_id, stamina, name, planet, sex, mind, description, get) VALUES (10, 10, 800, 'Mogu', 'Planet Midori', 'Female', 'Gentle', 'Keeps a big seed inside.', 'Reach stage 136');
INSERT INTO mst_character (id, skill_id, stamina, name, planet, sex, mind, description, get) VALUES (11, 11, 1000, 'Vald', 'Planet Yami', 'Male', 'Bold', 'Wants to rule every puzzle.', 'Reach stage 151');

INSERT INTO mst_achievement (id, type, value, present_id) VALUES (1, 1, 5, 1);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (2, 1, 10, 1);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (3, 1, 15, 1);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (4, 1, 20, 1);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (5, 1, 30, 1);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (6, 1, 45, 1);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (7, 1, 60, 1);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (8, 1, 75, 1);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (9, 1, 90, 1);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (10, 1, 105, 1);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (11, 1, 120, 1);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (12, 1, 150, 1);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (13, 2, 10, 1);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (14, 2, 30, 1);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (15, 2, 50, 1);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (16, 2, 100, 1);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (17, 2, 200, 1);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (18, 2, 300, 1);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (19, 3, 5, 2);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (20, 3, 10, 2);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (21, 3, 30, 2);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (22, 3, 50, 2);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (23, 3, 100, 2);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (24, 4, 5, 1);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (25, 4, 10, 1);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (26, 4, 30, 1);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (27, 4, 50, 1);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (28, 4, 100, 1);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (29, 4, 200, 1);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (30, 5, 1, 2);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (31, 5, 3, 2);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (32, 5, 5, 2);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (33, 5, 10, 2);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (34, 5, 20, 2);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (35, 6, 3, 1);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (36, 6, 7, 1);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (37, 6, 14, 1);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (38, 6, 30, 1);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (39, 6, 60, 1);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (40, 7, 1000, 1);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (41, 7, 3000, 1);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (42, 7, 5000, 1);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (43, 7, 10000, 1);
INSERT INTO mst_achievement (id, type, value, present_id) VALUES (44, 7, 20000, 1);

INSERT INTO mst_chat (id, content, int01, int02, int03) VALUES (1, 'Let''s make a long chain today!', 0, 0, 0);
INSERT INTO mst_chat (id, content, int01, int02, int03) VALUES (2, 'Blocks of one colour like to stay together.', 0, 0, 0);
INSERT INTO mst_chat (id, content, int01, int02, int03) VALUES (3, 'Collect stars to level up.', 0, 0, 0);
INSERT INTO mst_chat (id, content, int01, int02, int03) VALUES (4, 'Take a short rest when you are tired.', 0, 0, 0);
INSERT INTO mst_chat (id, content, int01, int02, int03) VALUES (5, 'The friends in your deck lend a hand.', 0, 0, 0);
INSERT INTO mst_chat (id, content, int01, int02, int03) VALUES (6, 'Fill the gauge to use a skill.', 0, 0, 0);
INSERT INTO mst_chat (id, content, int01, int02, int03) VALUES (7, 'Try the endless stage some time!', 0, 0, 0);
INSERT INTO mst_chat (id, content, int01, int02, int03) VALUES (8, 'Lives come back over time.', 0, 0, 0);
INSERT INTO mst_chat (id, content, int01, int02, int03) VALUES (9, 'Log in every day for a bonus.', 0, 0, 0);
INSERT INTO mst_chat (id, content, int01, int02, int03) VALUES (10, 'Link four or more for a surprise.', 0, 0, 0);
INSERT INTO mst_chat (id, content, int01, int02, int03) VALUES (11, 'The sky is clear tonight.', 0, 0, 0);
INSERT INTO mst_chat (id, content, int01, int02, int03) VALUES (12, 'I found a shiny rock!', 0, 0, 0);
INSERT INTO mst_chat (id, content, int01, int02, int03) VALUES (13, 'Do you like puzzles?', 0, 0, 0);
INSERT INTO mst_chat (id, content, int01, int02, int03) VALUES (14, 'Plan your moves before you tap.', 0, 0, 0);
INSERT INTO mst_chat (id, content, int01, int02, int03) VALUES (15, 'You get better every day!', 0, 0, 0);

INSERT INTO mst_level (id, level, star, value) VALUES (1, 2, 3, 1);
INSERT INTO mst_level (id, level, star, value) VALUES (2, 3, 6, 1);
INSERT INTO mst_level (id, level, star, value) VALUES (3, 4, 9, 1);
INSERT INTO mst_level (id, level, star, value) VALUES (4, 5, 12, 1);
INSERT INTO mst_level (id, level, star, value) VALUES (5, 6, 15, 1);
INSERT INTO mst_level (id, level, star, value) VALUES (6, 7, 18, 1);
INSERT INTO mst_level (id, level, star, value) VALUES (7, 8, 21, 1);
INSERT INTO mst_level (id, level, star, value) VALUES (8, 9, 24, 1);
INSERT INTO mst_level (id, level, star, value) VALUES (9, 10, 27, 1);
INSERT INTO mst_level (id, level, star, value) VALUES (10, 11, 30, 1);
