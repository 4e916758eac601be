-- The catalog's SQLite schema, as src/dbModel.ssdl describes it. db.sqlite is this script run on
-- an empty database: sqlite3 db.sqlite < schema.sql
PRAGMA foreign_keys = ON;

CREATE TABLE Articles (
    ArticleID integer PRIMARY KEY AUTOINCREMENT,
    Document blob NOT NULL,
    Title nvarchar NOT NULL
);

CREATE TABLE Builds (
    BuildID integer PRIMARY KEY AUTOINCREMENT,
    Name nvarchar NOT NULL
);

CREATE TABLE Categories (
    CategoryID integer PRIMARY KEY AUTOINCREMENT,
    Name nvarchar NOT NULL
);

CREATE TABLE CategoriesInBuilds (
    CategoryInBuildID integer PRIMARY KEY AUTOINCREMENT,
    BuildID integer NOT NULL REFERENCES Builds (BuildID),
    CategoryID integer NOT NULL REFERENCES Categories (CategoryID),
    SortIndex integer NOT NULL,
    CategoryName nvarchar NOT NULL
);

CREATE TABLE Products (
    ProductID integer PRIMARY KEY AUTOINCREMENT,
    Name nvarchar NOT NULL,
    ShortDescription nvarchar NOT NULL,
    Price decimal NOT NULL,
    Complexity nvarchar,
    Rating smallint NOT NULL,
    VotesCount int NOT NULL,
    Size nvarchar,
    OS nvarchar,
    Version nvarchar,
    Date datetime,
    IsActive bit NOT NULL,
    Company nvarchar,
    Url nvarchar NOT NULL,
    Notes blob,
    LongDescription blob,
    Tutorial blob
);

CREATE TABLE Images (
    ImageID integer PRIMARY KEY AUTOINCREMENT,
    ProductID integer NOT NULL REFERENCES Products (ProductID),
    Bitmap blob NOT NULL,
    IsActive bit NOT NULL,
    SortIndex integer NOT NULL
);

-- The link table of the many-to-many ProductsCategories.
CREATE TABLE ProductsCategories (
    ProductID integer NOT NULL REFERENCES Products (ProductID),
    CategoryID integer NOT NULL REFERENCES Categories (CategoryID),
    PRIMARY KEY (ProductID, CategoryID)
);

CREATE TABLE ClicksStatistics (
    ClickStatID integer PRIMARY KEY AUTOINCREMENT,
    ClickType int NOT NULL,
    ItemID integer NOT NULL,
    ClicksCount integer NOT NULL
);

CREATE TABLE TimeStatistics (
    TimeStatID integer PRIMARY KEY AUTOINCREMENT,
    TimeType int NOT NULL,
    ItemID integer NOT NULL,
    Ticks integer NOT NULL
);
