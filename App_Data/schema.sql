-- The bookmarks module's tables. Dates are text, 'YYYY-MM-DD HH:MM:SS', local time.
CREATE TABLE Users (
    UserID INTEGER PRIMARY KEY,
    UserName TEXT NOT NULL UNIQUE,
    DisplayName TEXT NOT NULL,
    UserType INTEGER NOT NULL,
    IsBookmarkAdministrator INTEGER NOT NULL DEFAULT 0,
    IsUserDomainAdministrator INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE Clubs (
    ClubID INTEGER PRIMARY KEY,
    ClubName TEXT NOT NULL,
    DomainName TEXT NOT NULL UNIQUE
);

CREATE TABLE ClubTags (
    TagID INTEGER PRIMARY KEY,
    ClubID INTEGER NOT NULL,
    TagName TEXT NOT NULL
);

-- One URL on the site, described by its first saver.
CREATE TABLE Bookmarks (
    BookmarkID INTEGER PRIMARY KEY,
    BookmarkUrl TEXT NOT NULL UNIQUE,
    Title TEXT,
    Brief TEXT,
    Thumbnail TEXT,
    Category INTEGER NOT NULL,
    UserID INTEGER NOT NULL,
    Author TEXT,
    CreateDate TEXT NOT NULL
);

-- One user's save of a bookmark.
CREATE TABLE UserBookmarks (
    UserBookmarkID INTEGER PRIMARY KEY,
    BookmarkID INTEGER NOT NULL,
    UserID INTEGER NOT NULL,
    Author TEXT,
    Title TEXT,
    Brief TEXT,
    Thumbnail TEXT,
    Comment TEXT,
    Rate INTEGER NOT NULL DEFAULT 0,
    Category INTEGER NOT NULL,
    IsPrivate INTEGER NOT NULL DEFAULT 0,
    CreateDate TEXT NOT NULL
);

CREATE TABLE UserTags (
    TagID INTEGER PRIMARY KEY,
    UserID INTEGER NOT NULL,
    TagType INTEGER NOT NULL,
    TagName TEXT NOT NULL,
    UNIQUE (UserID, TagType, TagName)
);

CREATE TABLE UserBookmarkTags (
    UserBookmarkID INTEGER NOT NULL,
    TagID INTEGER NOT NULL,
    PRIMARY KEY (UserBookmarkID, TagID)
);

CREATE TABLE BookmarkVotes (
    VoteID INTEGER PRIMARY KEY,
    BookmarkID INTEGER NOT NULL,
    UserID INTEGER NOT NULL,
    Author TEXT,
    IsBacker INTEGER NOT NULL,
    CreateDate TEXT NOT NULL,
    UNIQUE (BookmarkID, UserID)
);

CREATE TABLE BookmarkComments (
    CommentID INTEGER PRIMARY KEY,
    BookmarkID INTEGER NOT NULL,
    UserID INTEGER NOT NULL,
    Author TEXT,
    Comment TEXT,
    CreateDate TEXT NOT NULL
);

-- One row for each view of an object.
CREATE TABLE Views (
    ViewObject INTEGER NOT NULL,
    ObjectID INTEGER NOT NULL,
    ViewDate TEXT NOT NULL
);

-- Items that the site recommends (written by the site's recommendations module).
CREATE TABLE CommendedItems (
    CommendID INTEGER PRIMARY KEY,
    CommendType INTEGER NOT NULL,
    ItemID INTEGER NOT NULL,
    CommendedDate TEXT NOT NULL
);

-- Posts that members recommend to a club (written by the clubs module).
CREATE TABLE CommendedPosts (
    CommendID INTEGER PRIMARY KEY,
    ClubID INTEGER NOT NULL,
    ApplicationType INTEGER NOT NULL,
    PostID INTEGER NOT NULL,
    TagID INTEGER,
    Author TEXT,
    CommenderUserID INTEGER NOT NULL,
    Commender TEXT,
    CommendedDate TEXT NOT NULL
);
