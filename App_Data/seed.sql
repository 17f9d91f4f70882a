-- The rows the site needs to start. UserType: 1 Registered, 2 NormalUser, 3 Administrator.
INSERT INTO Users (UserID, UserName, DisplayName, UserType, IsBookmarkAdministrator) VALUES
    (1, 'admin', '管理员', 3, 1),
    (2, 'alice', 'Alice', 3, 0),
    (3, 'bob', 'Bob', 1, 0),
    (4, 'carol', 'Carol', 2, 0);

INSERT INTO Clubs (ClubID, ClubName, DomainName) VALUES (1, '读书会', 'readers');

INSERT INTO ClubTags (TagID, ClubID, TagName) VALUES (1, 1, '小说'), (2, 1, '历史');
