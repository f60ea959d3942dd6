CREATE TABLE IF NOT EXISTS Teachers (
    ID uniqueidentifier PRIMARY KEY,
    UserName text,
    Pwd text,
    FirstName text,
    LastName text
);
CREATE TABLE IF NOT EXISTS Contacts (
    ID uniqueidentifier PRIMARY KEY,
    TeacherID uniqueidentifier NOT NULL,
    Phone text,
    Email text,
    CreateTime datetime NOT NULL
);
